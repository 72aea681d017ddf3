// Stand-in for NGUI's SpringPanel: springs a panel's object to a local position over frames, moving the clip offset with it.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        float t = strength * RealTime.deltaTime;
        if (t > 1f) t = 1f;
        Vector3 before = transform.localPosition;
        Vector3 after = before + (target - before) * t;
        bool done = (after - target).magnitude < 0.1f;
        if (done) after = target;
        transform.localPosition = after;

        // The content stays put on screen: the clip window moves against the object.
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 offset = after - before;
            panel.clipOffset = new Vector2(panel.clipOffset.x - offset.x, panel.clipOffset.y - offset.y);
        }

        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }
}
