/*
 * When enabled, waits 0.1 seconds and asks SceneGen to place ten dropping items at a point 3 units
 * up and 10 units forward of this object. It then destroys itself 5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class lipaoDropTangguo : MonoBehaviour
{

    private int dropCount = 10;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        StartCoroutine(DropTangguo());
    }

    public IEnumerator DropTangguo()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < dropCount; ++i)
        {
            int dropItem = 1;
            if (dropItem > 0)
            {
                Vector3 dropPos = transform.position + Vector3.up * 3f + Vector3.forward * 10f;
                SceneGen.Instance.PlaceDroppingItemLipao(dropPos, dropItem, true);
            }

        }

        yield return new WaitForSeconds(5f);

        Destroy(gameObject);
    }

    void OnDisable()
    {
        // Disabling also destroys the object, which ends the drop early if it is still pending.
        Destroy(gameObject);
    }
}
