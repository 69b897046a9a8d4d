// Stand-in for DOTween's DG.Tweening.Sequence: a timeline of nested tweens and callbacks, driven as one tween.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Entry
        {
            public float position;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Entry> entries = new List<Entry>();
        float lastInsertTime;
        float lastTime = -1f;

        internal Sequence() : base(Ease.Linear, null) { }

        internal Sequence Insert(float atPosition, Tween t)
        {
            TweenManager.Remove(t);
            t.sequenceParent = this;
            if (t.loops < 0) t.loops = 1;
            t.sequencedPosition = atPosition + t.delay;
            entries.Add(new Entry { position = t.sequencedPosition, tween = t });
            lastInsertTime = atPosition;
            duration = Math.Max(duration, t.sequencedPosition + (float)t.FullDuration);
            return this;
        }

        internal Sequence Append(Tween t) { return Insert(duration, t); }

        internal Sequence Join(Tween t) { return Insert(lastInsertTime, t); }

        internal Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal Sequence AppendCallback(TweenCallback callback) { return InsertCallback(duration, callback); }

        internal Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            entries.Add(new Entry { position = atPosition, callback = callback });
            duration = Math.Max(duration, atPosition);
            return this;
        }

        internal override void Startup() { }

        internal override void Render(float time, bool restartLoop)
        {
            float t = duration > 0f ? EaseManager.Evaluate(easeType, time, duration) * duration : time;
            if (restartLoop)
            {
                lastTime = -1f;
                for (int i = entries.Count - 1; i >= 0; i--)
                {
                    Tween child = entries[i].tween;
                    if (child != null && child.startupDone) child.Goto(0);
                }
            }
            foreach (Entry e in entries.ToArray())
            {
                if (!active) return;
                if (e.callback != null)
                {
                    if (t >= lastTime && lastTime < e.position && e.position <= t) Fire(e.callback);
                    continue;
                }
                Tween child = e.tween;
                if (!child.active) continue;
                double ct = t - e.position;
                if (ct < 0)
                {
                    if (child.startupDone && child.position > 0) child.Goto(0);
                }
                else child.Goto(ct);
            }
            lastTime = t;
        }

        internal override void Kill()
        {
            base.Kill();
            foreach (Entry e in entries)
                if (e.tween != null) e.tween.Kill();
        }
    }
}
