/*
 * Moves a single butterfly back and forth between its start position and a target marker along a
 * curved path, swapping the ends and turning it around at each arrival. The Three type skips all
 * flight movement. On start, each skinned mesh gets a randomly chosen material from mat.
 */
using UnityEngine;

public class Butterfly : MonoBehaviour
{
    [SerializeField]
    [Header("飞行往返点, 单只有效")]
    private Transform targetTrans;
    [Header("飞行的蝴蝶,单只有效")]
    [SerializeField]
    private GameObject butterfly;
    [Header("蝴蝶类型(1 or 3)")]
    [SerializeField]
    private ButterflyType type = ButterflyType.One;
    [SerializeField]
    private SkinnedMeshRenderer[] meshRenders;
    [SerializeField]
    private Material[] mat;
    [Header("单次飞行时间缩放比（飞行时间的倒数）, 单只有效")]
    [SerializeField]
    private float timeScale = 1;
    private Vector3 startPos;
    private Vector3 targetPos;
    private float flightProgress = 0f;
    private float arcShift = 0;
    private float arcDrop = 0;

    public enum ButterflyType
    { 
        One,
        Three
    }

    // Use this for initialization
    void Start()
    {
        if (type == ButterflyType.One)
        {
            startPos = this.transform.position;
            targetPos = targetTrans.position;
            arcDrop = Random.Range(0f, 5f);
            arcShift = Random.Range(1f, 1f);
            // The target marker serves only as a position, so its renderer and collider are
            // switched off.
            targetTrans.GetComponent<MeshRenderer>().enabled = false;
            targetTrans.GetComponent<BoxCollider>().enabled = false;
        }
        foreach (var item in meshRenders)
        {
            // Random.Range with integers excludes the upper bound, so the index stays between 0
            // and mat.Length - 1.
            item.material = mat[Random.Range(0,mat.Length)];
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(type == ButterflyType.Three)
        {
            return;
        }
        // timeScale is the inverse of one leg's duration; at 0.5 a leg takes about 2 seconds.
        flightProgress += Time.deltaTime * timeScale;
        // Slerps around a center shifted down by arcDrop (0–5) and along x by arcShift, so the flight arcs
        // instead of going straight.
        Vector3 center = (startPos + targetPos) * 0.5F;
        center -= new Vector3(arcShift, arcDrop , 0);
        Vector3 riseRelCenter = startPos - center;
        Vector3 setRelCenter = targetPos - center;
        butterfly.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, flightProgress);
        butterfly.transform.position += center;

        // Slerp clamps progress at 1, so the butterfly comes to rest on targetPos. Unity's
        // approximate vector equality then holds, and the ends swap for the return leg.
        if (butterfly.transform.position == targetPos)
        {
            flightProgress = 0;
            Vector3 tmpPos = startPos;
            startPos = targetPos;
            targetPos = tmpPos;
            butterfly.transform.Rotate(Vector3.up * 180);
        }



    }
}
