using UnityEngine;

public class Accelerator_boss : MonoBehaviour
{
    public float AttackTime = 3;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Only the driver's layer arms the boss: Boss and SimDriving both get the pre-accelerate flag,
    /// and SimDriving gets this trigger's attack time.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == Layer.DRIVER)
        {
            Boss.Instance.IsBeforeAccelerate = true;
            SimDriving.Instance.BossAttackTime = this.AttackTime;
            SimDriving.Instance.IsBeforeAccelerate = true;
           
        }
    }
}
