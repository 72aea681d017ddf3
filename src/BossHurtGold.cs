using UnityEngine;

public class BossHurtGold : MonoBehaviour
{
    [SerializeField]
    private GameObject[] gold;
    [SerializeField]
    private float speed = 40;
    public AudioClip jinbiAudio;
    private float timer = 0;
    private bool isjinbi = false;
    private float deltaTime;

    // Use this for initialization
    void Start()
    {
        deltaTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Time.deltaTime returns the fixed step here, so speed is in units per second; 40 moves 0.8
    /// units per 0.02 s step. The coin is removed after 10 seconds.
    /// </summary>
    void FixedUpdate()
    {
        timer += Time.deltaTime;
        if (timer >= 10)
        {
            GameObject.Destroy(gameObject);
        }

        Vector3 rolePos = SimDriving.Position;
        Vector3 coinPos = transform.position;
        coinPos = Vector3.MoveTowards(coinPos, rolePos, Time.deltaTime*speed);
        transform.position = coinPos;

        // Arriving within 0.1 units grants 10 gold once and removes the coin; isjinbi keeps later
        // fixed steps before the deferred Destroy from granting it again.
        if (!isjinbi && (coinPos - rolePos).magnitude < 0.1f)
        {
            isjinbi = true;
            SceneManager.Instance.AddGoldCoinWithEvent(10);
            SoundMgr.Instance.playEffect(jinbiAudio);
            GameObject.Destroy(gameObject);
        }
    }
}
