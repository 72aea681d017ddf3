using System;
using UnityEngine;

/// <summary>
/// The role's driving. While controllable in a stage it runs forward along z; the player's moves
/// (IDealInput from the touch layer, or the arrow keys) change lane or jump and raise the role events.
/// Instance stays null until the host builds the role (callers bool-test it).
/// </summary>
public class SimDriving : MonoBehaviour, IDealInput
{
    static SimDriving _instance;
    public static SimDriving Instance
    {
        get { return _instance; }
    }

    /// <summary>World position of the role (zero while there is none).</summary>
    public static Vector3 Position
    {
        get { return _instance ? _instance.transform.position : Vector3.zero; }
    }

    public static bool isShowPet = true;
    public static bool isShowAvatar = true;

    // Raised by the pet photo screen, which is not in this slice.
    public static event Action<Params.Param> RoleStartPetShowIn;

    public event Action<Params.Param> RoleStartRun;
    public event Action<Params.Param> RoleStartJump;
    public event Action<Params.Param> RoleStartJumpUp;
    public event Action<Params.Param> RoleStartLeft;
    public event Action<Params.Param> RoleStartRight;
    public event Action<Params.Param> RoleFalled;
    public event Action<Params.Param> RoleRunHouse;
    public event Action<Params.Param> RoleFlyStart;
    public event Action<Params.Param> RoleFlyEnd;

    public float speed = 10f;           // units per second along z
    public float laneWidth = 2f;        // x step of a lane change; lanes -1, 0, 1
    public float flyTime = 3f;          // seconds of a fireworks flight
    public float BossAttackTime;
    public bool IsBeforeAccelerate;
    public bool InCave;

    bool controllable;
    bool running;
    bool flying;
    float flyLeft;
    int lane;

    /// <summary>The run's distance: the role's z.</summary>
    public float PosZ
    {
        get { return transform.position.z; }
    }

    void Awake()
    {
        _instance = this;
    }

    public void SetControllable(bool b)
    {
        controllable = b;
    }

    public bool IsFlying()
    {
        return flying;
    }

    /// <summary>Fireworks launch: a flight of flyTime seconds between RoleFlyStart and RoleFlyEnd.</summary>
    public void SetLipaoV()
    {
        flyLeft = flyTime;
        if (flying) return;
        flying = true;
        Raise(RoleFlyStart);
    }

    void Update()
    {
        if (flying)
        {
            flyLeft -= Time.deltaTime;
            if (flyLeft <= 0)
            {
                flying = false;
                Raise(RoleFlyEnd);
            }
        }
        if (!SceneManager.IsInStage)
        {
            running = false;
            return;
        }
        if (!controllable) return;
        if (!running)
        {
            running = true;
            Raise(RoleStartRun);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow)) Deal(Operat.ClickLeft);
        if (Input.GetKeyDown(KeyCode.RightArrow)) Deal(Operat.ClickRight);
        if (Input.GetKeyDown(KeyCode.UpArrow)) JumpUp();
        transform.position += Vector3.forward * speed * Time.deltaTime;
    }

    bool CanMove()
    {
        return controllable && SceneManager.IsInStage;
    }

    // A mostly sideways drag turns, an upward one jumps.
    public void DealOnDrag(Vector2 delta)
    {
        if (Mathf.Abs(delta.x) >= Mathf.Abs(delta.y))
            Deal(delta.x < 0 ? Operat.DragLeft : Operat.DragRight);
        else if (delta.y > 0)
            JumpUp();
    }

    // A click on the left half of the screen turns left, else right.
    public void DealOnClick(Vector2 pos)
    {
        Deal(pos.x < Screen.width * 0.5f ? Operat.ClickLeft : Operat.ClickRight);
    }

    // A press alone makes no move.
    public void DealOnPress(bool b)
    {
    }

    void Deal(Operat op)
    {
        if (!CanMove()) return;
        bool left = op == Operat.DragLeft || op == Operat.ClickLeft;
        bool right = op == Operat.DragRight || op == Operat.ClickRight;
        if (left && lane > -1)
        {
            lane--;
            transform.position -= Vector3.right * laneWidth;
            Raise(RoleStartLeft);
        }
        else if (right && lane < 1)
        {
            lane++;
            transform.position += Vector3.right * laneWidth;
            Raise(RoleStartRight);
        }
    }

    void JumpUp()
    {
        if (CanMove()) Raise(RoleStartJumpUp);
    }

    static void Raise(Action<Params.Param> e)
    {
        if (e != null) e(null);
    }
}
