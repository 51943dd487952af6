// Stand-in for Unity's coroutines and Invoke: YieldInstruction, WaitForSeconds, Coroutine and the scheduler that resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Waits on scaled time; a reused instance waits again each time it is yielded.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped, done;
        internal int frame;          // frame of the last yield: resumes on a later frame
        internal double resumeAt;    // scaled time (WaitForSeconds)
        internal Coroutine waitFor;
        internal AsyncOperation waitOp;

        internal Coroutine() { }
    }

    static class Scheduler
    {
        internal struct Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public int frame;
        }

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            var go = owner.gameObject;
            if (owner.destroyed || !go.activeInHierarchy || go.IsAsset)
            {
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + go.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Run(co);
            return co;
        }

        /// <summary>Steps the coroutine until it yields something to wait for, or ends.</summary>
        static void Run(Coroutine co)
        {
            co.waitFor = null;
            co.waitOp = null;
            co.resumeAt = 0;
            while (true)
            {
                if (co.stopped || co.stack.Count == 0)
                {
                    co.done = true;
                    return;
                }
                var top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (co.stopped)
                {
                    co.done = true;
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                co.frame = Time.frameCount;
                var y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds w)
                    co.resumeAt = Time.timeD + w.seconds;
                else if (y is Coroutine other)
                    co.waitFor = other;
                else if (y is AsyncOperation op)
                    co.waitOp = op;
                return;
            }
        }

        /// <summary>Resumes the coroutines whose wait is over, then calls the Invokes that are due.</summary>
        internal static void Step()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.stopped)
                    continue;
                if (co.frame >= Time.frameCount || Time.timeD + 1e-6 < co.resumeAt)
                    continue;
                if (co.waitFor != null && !co.waitFor.done && !co.waitFor.stopped)
                    continue;
                if (co.waitOp != null && !co.waitOp.isDone)
                    continue;
                Run(co);
            }
            coroutines.RemoveAll(co => co.done || co.stopped);

            foreach (var p in invokes.ToArray())
            {
                if (p.frame >= Time.frameCount || Time.timeD + 1e-6 < p.due)
                    continue;
                invokes.Remove(p);
                if (!p.owner.destroyed)
                    Engine.Send(p.owner, p.method);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in coroutines)
                if (co.owner == (object)owner)
                    co.stopped = true;
        }

        /// <summary>A destroyed behaviour: its coroutines and Invokes go.</summary>
        internal static void Forget(MonoBehaviour owner)
        {
            StopAll(owner);
            invokes.RemoveAll(p => p.owner == (object)owner);
        }

        internal static void Clear()
        {
            foreach (var co in coroutines)
                co.stopped = true;
            coroutines.Clear();
            invokes.Clear();
        }
    }
}
