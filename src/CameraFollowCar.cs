/*
 * Each LateUpdate in follow mode, while SimDriving.Instance exists, puts the camera at the role's
 * position plus offset. Waiting mode leaves the camera where it is until normal follow is set
 * again.
 */
using UnityEngine;

/// <summary>
/// Keeps the camera at offset from the role, except in waiting mode (boss entrance).
/// </summary>
public class CameraFollowCar : MonoBehaviour
{
    public enum Mode { NormalFollow, Waiting }

    static CameraFollowCar _instance;
    public static CameraFollowCar Instance
    {
        get
        {
            if (_instance == null) _instance = new GameObject("CameraFollowCar").AddComponent<CameraFollowCar>();
            return _instance;
        }
    }

    public Mode mode = Mode.NormalFollow;
    /// <summary>
    /// For example, a role at (10, 0, 20) puts the camera at (10, 3, 14), above the role and behind
    /// it on z.
    /// </summary>
    public Vector3 offset = new Vector3(0, 3, -6);

    void Awake()
    {
        _instance = this;
    }

    public void EnterWaitingMode()
    {
        mode = Mode.Waiting;
    }

    public void EnterNormalFollowMode()
    {
        mode = Mode.NormalFollow;
    }

    void LateUpdate()
    {
        if (mode == Mode.NormalFollow && SimDriving.Instance)
        {
            transform.position = SimDriving.Position + offset;
        }
    }
}
