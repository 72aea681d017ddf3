// Stand-in for NGUI's UITweener: plays its factor 0..1 forward or back over `duration` seconds of real time, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mFactor;
    float mDirection;   // 1 forward, -1 back, 0 idle

    public float tweenFactor { get { return mFactor; } }

    public void PlayForward() { Play(1f); }
    public void PlayReverse() { Play(-1f); }

    void Play(float direction)
    {
        mDirection = direction;
        enabled = true;
    }

    void Update()
    {
        if (mDirection == 0f) return;
        mFactor += duration > 0f ? mDirection * RealTime.deltaTime / duration : mDirection;
        if (mFactor > 0f && mFactor < 1f) return;
        mFactor = mDirection > 0f ? 1f : 0f;
        mDirection = 0f;
        EventDelegate.Execute(onFinished);
    }
}
