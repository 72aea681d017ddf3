// Stand-in for UnityEngine's legacy Animation (clips with lengths and wrap modes, advanced each frame) and the Animator's parameters and state.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
        internal AnimationState Copy()
        {
            return new AnimationState { name = name, clip = clip, speed = speed, layer = layer, wrapMode = wrapMode };
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode = WrapMode.Default;

        internal override void AfterClone(Dictionary<Object, Object> map) { states = states.ConvertAll(s => s.Copy()); }
        internal override void EngineEnable() { if (playAutomatically && clip != null) Play(); }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
        }
        public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
        public int GetClipCount() { return states.Count; }
        public AnimationClip GetClip(string name) { var s = this[name]; return s != null ? s.clip : null; }
        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        public bool isPlaying { get { return states.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }

        public bool Play() { return Play(PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode)
        {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name, mode);
        }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            var state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (var s in states)
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) { s.enabled = false; s.time = 0f; }
            if (!state.enabled) state.time = 0f;
            state.enabled = true;
            state.weight = 1f;
            return true;
        }
        // No blending is modelled: a cross-fade switches at once.
        public void CrossFade(string animation) { Play(animation, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength) { Play(animation, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { var s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
        public void Rewind() { foreach (var s in states) s.time = 0f; }
        public void Rewind(string name) { var s = this[name]; if (s != null) s.time = 0f; }
        /// <summary>
        /// Neither Sample nor Tick poses anything in this stub: states only keep a time, unlike
        /// Unity, where sampling and playing apply the clip's curves to the object.
        /// </summary>
        public void Sample() { }

        // Advances playing states; Once/Default stop at the clip's end, Loop, PingPong and ClampForever keep playing.
        internal override void Tick(float dt)
        {
            foreach (var s in states.ToArray())
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                var mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                if ((mode == WrapMode.Once || mode == WrapMode.Default) && (s.time >= s.length || s.time < 0f))
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state;
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }

        internal override void AfterClone(Dictionary<Object, Object> map) { parameters = new Dictionary<string, object>(parameters); }

        T Get<T>(string name) { return parameters.TryGetValue(name, out var v) && v is T t ? t : default(T); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        /// <summary>
        /// A trigger is only a stored true that no transition consumes, so it stays set until
        /// ResetTrigger, unlike Unity, where the transition that fires on it resets it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }

        public void Play(string stateName) { state = stateName; }
        /// <summary>
        /// The layer and normalized time are ignored here, as is CrossFade's transition duration;
        /// only the last state name is kept, unlike Unity, which uses them.
        /// </summary>
        public void Play(string stateName, int layer) { state = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
        // There is no controller to evaluate: updating by hand changes nothing observable.
        public void Update(float deltaTime) { }
        /// <summary>
        /// The layer index is ignored, and before any Play the kept name is null, so IsName is
        /// false for every non-null name; Unity would report the controller's default state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;
        internal AnimatorStateInfo(string name) { this.name = name; }
        public bool IsName(string name) { return this.name == name; }
    }
}
