// Stands in for DOTween's Sequence (DG.Tweening): tweens placed on one timeline and played by it.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        class Item
        {
            public Tween tween;
            public float start;
            public float shown = -1f;   // the child's local time last shown
        }

        readonly List<Item> items = new List<Item>();
        float lastInsert;               // where Join places its tween
        float lastTime = -1f;

        internal Sequence() { TweenManager.Add(this); }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            float at = lastInsert;
            Insert(at, t);
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            lastInsert = atPosition;
            if (t == null || t.killed || t.sequence != null)
                return this;
            TweenManager.Remove(t);
            t.sequence = this;
            if (t.loops < 0)
                t.loops = 1;   // an endless tween plays once inside a sequence
            items.Add(new Item { tween = t, start = atPosition });
            float end = atPosition + t.Duration();
            if (end > duration)
                duration = end;
            return this;
        }

        internal override void Startup() { }

        /// <summary>
        /// Shows each child reached so far at its local time; children start (read their start
        /// values) when the timeline first reaches them. Going back, the children are shown last-first.
        /// </summary>
        internal override void Render(float t)
        {
            bool back = t < lastTime;
            lastTime = t;
            for (int n = 0; n < items.Count; n++)
            {
                var item = items[back ? items.Count - 1 - n : n];
                var child = item.tween;
                if (child.killed || child.TargetGone || (!child.started && t < item.start))
                    continue;
                float local = t - item.start;
                float full = child.Duration();
                local = local < 0f ? 0f : local > full ? full : local;
                if (local == item.shown)
                    continue;
                item.shown = local;
                child.Goto(local);
            }
        }

        internal void KillChildren()
        {
            foreach (var item in items)
                item.tween.killed = true;
        }
    }
}
