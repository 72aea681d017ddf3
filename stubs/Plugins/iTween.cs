// Stand-in for the iTween plug-in: MoveTo along a path (straight segments between its points) or to a position, with its callbacks sent by name.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, spring, punch }

    Hashtable args;
    Vector3[] points;
    float length;
    float duration;
    float elapsed;

    // Replaces a move already running on the object. Speed is in units per second along the
    // path; without it the move takes `time` seconds (default 1). Only linear easing is done.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween old = target.GetComponent<iTween>();
        if (old != null)
        {
            old.enabled = false;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.args = new Hashtable(args);
    }

    void Start()
    {
        var list = new System.Collections.Generic.List<Vector3>();
        object path = args["path"];
        // With movetopath (default true) the move starts from where the object is.
        if (path == null || !args.ContainsKey("movetopath") || (bool)args["movetopath"])
            list.Add(transform.position);
        if (path is Transform[])
            foreach (Transform t in (Transform[])path) list.Add(t.position);
        else if (path is Vector3[])
            list.AddRange((Vector3[])path);
        else if (args["position"] is Transform)
            list.Add(((Transform)args["position"]).position);
        else if (args["position"] is Vector3)
            list.Add((Vector3)args["position"]);
        points = list.ToArray();

        for (int i = 1; i < points.Length; i++) length += (points[i] - points[i - 1]).magnitude;
        if (args.ContainsKey("speed"))
            duration = length / System.Convert.ToSingle(args["speed"]);
        else
            duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        Callback("onstart");
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float percent = duration > 0f ? elapsed / duration : 1f;
        if (percent > 1f) percent = 1f;
        if (points.Length > 0) transform.position = PointAt(percent * length);
        Callback("onupdate");
        if (percent < 1f) return;
        enabled = false;
        Callback("oncomplete");
        Destroy(this);
    }

    Vector3 PointAt(float distance)
    {
        for (int i = 1; i < points.Length; i++)
        {
            float seg = (points[i] - points[i - 1]).magnitude;
            if (distance <= seg && seg > 0f) return points[i - 1] + (points[i] - points[i - 1]) * (distance / seg);
            distance -= seg;
        }
        return points[points.Length - 1];
    }

    // Sends e.g. "oncomplete" to "oncompletetarget" (default this object) with "oncompleteparams".
    void Callback(string kind)
    {
        string method = args[kind] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = args[kind + "target"] as GameObject ?? gameObject;
        if (args.ContainsKey(kind + "params"))
            target.SendMessage(method, args[kind + "params"], SendMessageOptions.DontRequireReceiver);
        else
            target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }

    // Gizmos only: nothing is drawn.
    public static void DrawLine(Transform[] line, Color color) { }
    public static void DrawPath(Transform[] path, Color color) { }
}
