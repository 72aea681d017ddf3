using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a camera clip (named as its AnimId) on this object's Animation, then runs the callback.
/// Without the clip the callback runs at once.
/// </summary>
public class CameraAnim : MonoBehaviour
{
    public enum AnimId { BossFristShow }

    static CameraAnim _instance;
    public static CameraAnim Instance
    {
        get
        {
            if (_instance == null) _instance = new GameObject("CameraAnim").AddComponent<CameraAnim>();
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public void playAnim(AnimId id, Action cb)
    {
        StartCoroutine(Play(id.ToString(), cb));
    }

    IEnumerator Play(string clip, Action cb)
    {
        Animation anim = GetComponent<Animation>();
        if (anim != null && anim.GetClip(clip))
        {
            anim.Play(clip);
            yield return new WaitForSeconds(anim[clip].length);
        }
        CommonFunctions.CallAction(cb);
    }
}
