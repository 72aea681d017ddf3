using UnityEngine;

public class lipaoV : MonoBehaviour {
    [SerializeField]
    private lipaoController lipao;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Keeps the linked lipaoController's state in step with this object being enabled or disabled.
    /// </summary>
    void OnEnable()
    {
        lipao.SetOnenable();
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == Layer.DRIVER)
        {
            SimDriving.Instance.SetLipaoV();
        }
    }
    void OnDisable()
    {
        lipao.SetOndisable();
    }
}
