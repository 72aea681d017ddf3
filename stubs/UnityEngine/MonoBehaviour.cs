// Stand-in for UnityEngine's MonoBehaviour: messages, coroutines (null, WaitForSeconds, WaitForEndOfFrame, WWW, nested) and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override void EngineEnable() { Scene.Send(this, "OnEnable"); }
        internal override void EngineDisable() { Scene.Send(this, "OnDisable"); }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Scene.FindMethod(GetType(), methodName, value != null ? 1 : 0, value);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartRoutine((IEnumerator)m.Invoke(this, value != null ? new[] { value } : null), methodName);
        }
        Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (ReferenceEquals(m_gameObject, null) || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, methodName = methodName };
            co.stack.Push(routine);
            Coroutines.all.Add(co);
            Coroutines.Resume(co);
            return co;
        }
        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(c => ReferenceEquals(c.owner, this) && c.root == routine); }
        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(c => c == routine); }
        public void StopCoroutine(string methodName) { Coroutines.Stop(c => ReferenceEquals(c.owner, this) && c.methodName == methodName); }
        public void StopAllCoroutines() { Coroutines.Stop(c => ReferenceEquals(c.owner, this)); }

        public void Invoke(string methodName, float time) { Coroutines.invokes.Add(new Coroutines.Invocation { owner = this, method = methodName, at = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Coroutines.invokes.Add(new Coroutines.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { Coroutines.invokes.RemoveAll(i => ReferenceEquals(i.owner, this)); }
        public void CancelInvoke(string methodName) { Coroutines.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName); }
        public bool IsInvoking() { return Coroutines.invokes.Exists(i => ReferenceEquals(i.owner, this)); }
        public bool IsInvoking(string methodName) { return Coroutines.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator root;
        internal bool done;
        internal object wait;       // what the coroutine yielded last
        internal int yieldFrame;
        internal bool yieldedAtEndOfFrame;
        internal float until;
        internal bool wwwWaited;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// The stub has no physics step, so a yielded WaitForFixedUpdate falls to the default case in
    /// Ready and resumes on the next frame, unlike Unity, which resumes it after the next
    /// FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // The coroutine and Invoke scheduler the frame loop drives.
    internal static class Coroutines
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }
        internal static readonly List<Coroutine> all = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static bool inEndOfFrame;

        internal static void Clear() { all.Clear(); invokes.Clear(); }

        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (var c in all) if (match(c)) c.done = true;
            all.RemoveAll(c => c.done);
        }

        // Runs the coroutine until its next yield; a yielded IEnumerator runs nested at once.
        internal static void Resume(Coroutine co)
        {
            if (co.root == null) co.root = co.stack.Peek();
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = cur;
                co.yieldFrame = Time.frameCount;
                co.yieldedAtEndOfFrame = inEndOfFrame;
                co.wwwWaited = false;
                if (cur is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame && (Time.frameCount > co.yieldFrame || !co.yieldedAtEndOfFrame);
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.frameCount > co.yieldFrame && Time.time >= co.until;
            if (w is Coroutine other) return other.done;
            if (w is WWW www)
            {
                // Give a request one short chance to finish so runs stay repeatable; after that only poll.
                if (!www.isDone && !co.wwwWaited) { co.wwwWaited = true; www.WaitBriefly(); }
                return www.isDone;
            }
            return Time.frameCount > co.yieldFrame;
        }

        internal static void Run(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            foreach (var co in all.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co, endOfFrame)) Resume(co);
            }
            inEndOfFrame = false;
            all.RemoveAll(c => c.done);
        }

        internal static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                if (Time.time < inv.at) continue;
                if (inv.rate < 0) invokes.Remove(inv); else inv.at += Math.Max(inv.rate, 0.0001f);
                Scene.Send(inv.owner, inv.method);
            }
        }
    }
}
