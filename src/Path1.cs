/*
 * Moves a given object along two waypoint paths with iTween. OnZhadanMove sends it along paths,
 * and when that move completes iTween calls AnimationEnd on this object by name. AnimationEnd
 * plays the "kan" clip and starts OnZhadanPao. That coroutine waits half a second, sends the same
 * object along paths2 at a much higher speed while playing "pao", and deactivates it two seconds
 * later. The args Hashtable is shared by every move and cleared before each refill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Path1 : MonoBehaviour
{
    Hashtable args = new Hashtable();
    public Transform[] paths;
    public Transform[] paths2;
    static Path1 _instance;
    public GameObject go_zhadan;
    /// <summary>
    /// Awake sets _instance; before that Instance looks the scene component up (null without one).
    /// </summary>
    public static Path1 Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Path1>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        args.Clear();
        args.Add("path", paths);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", 10f);
        args.Add("movetopath", false);
        args.Add("onstart", "AnimationStart");
        args.Add("onstartparams", 5f);
        args.Add("onstarttarget", this.gameObject);
        args.Add("onupdate", "AnimationUpdate");
        args.Add("onupdatetarget", this.gameObject);
        args.Add("onupdateparams", true);
        args.Add("oncomplete", "AnimationEnd");
        args.Add("oncompleteparams", "end");
        args.Add("oncompletetarget", this.gameObject);
    }


    void OnDrawGizmos()
    {
        // Editor-only preview of the first path as a yellow line and a red curve.
        iTween.DrawLine(paths, Color.yellow);
        iTween.DrawPath(paths, Color.red);
    }


    void AnimationUpdate(bool f)
    {
    }
    void AnimationStart(float f)
    {
    }
    void AnimationEnd(string f)
    {


        go_zhadan.GetComponentInChildren<Animation>().Play("kan");
        StartCoroutine(OnZhadanPao());

    }
    public void OnZhadanMove(GameObject go)
    {
        args.Clear();
        args.Add("path", paths);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", 6f);
        args.Add("movetopath", false);
        // The start, update and complete callbacks are method names that iTween sends to the given
        // target objects, here this object. AnimationStart and AnimationUpdate have empty bodies.
        args.Add("onstart", "AnimationStart");
        args.Add("onstartparams", 5f);
        args.Add("onstarttarget", this.gameObject);
        args.Add("onupdate", "AnimationUpdate");
        args.Add("onupdatetarget", this.gameObject);
        args.Add("onupdateparams", true);
        args.Add("oncomplete", "AnimationEnd");
        args.Add("oncompleteparams", "end");
        args.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(go, args);
        // AnimationEnd and OnZhadanPao act on go_zhadan, so this assignment ties those later steps
        // to go.
        go_zhadan = go;
    }

    IEnumerator OnZhadanPao()
    {
        yield return new WaitForSeconds(0.5f);
        args.Clear();

        // The second move carries no callbacks, so the fixed two-second wait alone decides when
        // the object is hidden.
        args.Add("path", paths2);
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("speed", 55f);
        args.Add("movetopath", false);
        go_zhadan.GetComponentInChildren<Animation>().Play("pao");
        iTween.MoveTo(go_zhadan, args);
        yield return new WaitForSeconds(2);
        go_zhadan.gameObject.SetActive(false);
    }

    void OnDisable()
    {
    }
}
