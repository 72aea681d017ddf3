/*
 * Plays the clip named by clipName whenever the object is enabled. It advances the clip by real
 * time, so the clip keeps moving while the game's time scale is changed or zero. The Play
 * coroutine samples the animation by hand each frame and follows the clip's wrap mode to decide
 * whether to stop, restart or reverse.
 */
using UnityEngine;
using System.Collections;
using System;

public class IgnoreTime : MonoBehaviour {

    [SerializeField]
    private string clipName;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnEnable()
    {
        StartCoroutine(Play(GetComponent<Animation>(), clipName, true));
    }
    public IEnumerator Play(Animation animation, string clipName, bool ignoreTimeScale, Action onComplete = null)
    {
        if (ignoreTimeScale)
        {
            AnimationState _currState = animation[clipName];
            bool isPlaying = true;
            float _progressTime = 0.0F;
            float _timeAtLastFrame = 0.0F;
            float _timeAtCurrentFrame = 0.0F;
            bool _inReversePlaying = false;
            float _deltaTime = 0.0F;
            animation.Play(clipName);
            _timeAtLastFrame = Time.realtimeSinceStartup;

            while (isPlaying)
            {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                // Each pass measures the real time since the previous pass. For example, with a 2
                // second clip and 0.5 seconds elapsed, normalizedTime is 0.25, or 0.75 when
                // playing in reverse.
                _deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;

                _progressTime += _deltaTime;
                _currState.normalizedTime = _inReversePlaying ? 1.0f - _progressTime / _currState.length : _progressTime / _currState.length;
                // Sample applies the normalizedTime set above straight away.
                animation.Sample();
                // Once progress reaches the clip length, Once and Default stop and Loop restarts.
                // PingPong restarts in the other direction, ClampForever lets progress keep
                // growing so the loop never ends, and any other mode stops.
                if (_progressTime >= _currState.length)
                {
                    if (_currState.wrapMode == WrapMode.Once)
                    {
                        isPlaying = false;
                    }
                    else if (_currState.wrapMode == WrapMode.Loop)
                    {
                        _progressTime = 0.0f;
                    }
                    else if (_currState.wrapMode == WrapMode.PingPong)
                    {
                        _progressTime = 0.0f;
                        _inReversePlaying = !_inReversePlaying;
                    }
                    else if (_currState.wrapMode == WrapMode.ClampForever)
                    {
                    }
                    else if (_currState.wrapMode == WrapMode.Default)
                    {
                        Debug.LogWarning("A Default Anim Finished. Animation should be played with wrap mode specified.");
                        isPlaying = false;
                    }
                    else
                    {
                        isPlaying = false;
                    }
                }
                yield return new WaitForEndOfFrame();
            }
            // onComplete runs one frame after the loop ends, and only on the real-time path.
            yield return null;
            if (onComplete != null)
                onComplete();
        }
        else
        {
            if (onComplete != null)
                Debug.LogWarning("onComplete will not be called when you set \"ignoreTimeScale\" to true. Use Unity's animation handler instead!)");
            animation.Play(clipName);
        }
    } 
}
