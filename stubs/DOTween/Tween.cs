// Stands in for DOTween (DG.Tweening): the tween core, run by the engine stand-in's frames (linear easing only).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    /// <summary>
    /// A tween plays from its creation: start values are read on its first update, it then advances
    /// by Time.deltaTime each frame and is killed when it reaches its end (OnKill runs then too).
    /// </summary>
    public abstract class Tween
    {
        internal float duration;            // one loop
        internal int loops = 1;             // -1: forever
        internal LoopType loopType;
        internal bool isRelative;
        internal TweenCallback onKill;
        internal UnityEngine.Object target; // killed without callbacks once this is destroyed
        internal bool hasTarget;
        internal float position;            // time played over all loops
        internal bool started, killed;
        internal Sequence sequence;         // a sequenced tween is driven by its sequence only

        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops)
                return duration;
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        internal bool TargetGone { get { return hasTarget && target == null; } }

        internal abstract void Startup();

        /// <summary>Shows the tween at time t of its loop (t already turned for Yoyo).</summary>
        internal abstract void Render(float t);

        internal void Goto(float pos)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            position = pos;
            int loop;
            float t;
            if (duration <= 0f || (loops >= 0 && pos >= Duration()))
            {
                loop = loops < 0 ? 0 : loops - 1;
                t = duration;
            }
            else
            {
                loop = (int)(pos / duration);
                t = pos - loop * duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                t = duration - t;
            Render(t);
        }

        internal void Update(float dt)
        {
            float full = Duration();
            float pos = position + dt;
            // Endless loops repeat every two loops, so the clock is kept small.
            if (loops < 0 && duration > 0f && pos >= 2f * duration)
                pos -= 2f * duration * (int)(pos / (2f * duration));
            Goto(pos < full ? pos : full);
            if (position >= full)
                DoKill(true);
        }

        internal void DoKill(bool callback)
        {
            if (killed)
                return;
            killed = true;
            TweenManager.Remove(this);
            if (callback && onKill != null)
                onKill();
        }
    }

    /// <summary>A tween of one value between a start read on the first update and an end value.</summary>
    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;   // takes the progress: 0 at the start value, 1 at the end value

        internal Tweener(float duration, Action<Tweener> startup, Action<float> apply)
        {
            this.duration = duration;
            this.startup = () => startup(this);
            this.apply = apply;
            TweenManager.Add(this);
        }

        internal override void Startup() { startup(); }

        internal override void Render(float t)
        {
            float fraction = duration > 0f ? t / duration : 1f;
            apply(fraction);
        }
    }

    /// <summary>Runs the live tweens once per engine frame; the engine's Reset clears them silently.</summary>
    static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            Engine.TweenUpdate += Update;
            Engine.Resetting += () => tweens.Clear();
        }

        internal static void Add(Tween t) { tweens.Add(t); }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.sequence != null)
                    continue;
                if (t.TargetGone)
                    t.DoKill(false);
                else
                    t.Update(dt);
            }
        }
    }
}
