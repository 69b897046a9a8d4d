// Stand-in for DOTween's DG.Tweening.Tween: the timeline (delay, duration, loops, ease), playing state and callbacks.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool startupDone;
        internal bool autoKill = true;
        internal float delay;
        internal float elapsedDelay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType;
        internal object target;
        /// <summary>
        /// This stub keeps only an onComplete callback, whereas DOTween tweens also carry others
        /// such as onUpdate, onStepComplete and onKill.
        /// </summary>
        internal TweenCallback onComplete;
        internal Sequence sequenceParent;
        internal float sequencedPosition;
        internal double position;
        internal int lastLoop = -1;

        internal Tween(Ease ease, object target)
        {
            easeType = ease;
            this.target = target;
            TweenManager.Add(this);
        }

        internal double FullDuration { get { return loops < 0 ? double.PositiveInfinity : (double)duration * loops; } }

        internal bool TargetDestroyed
        {
            get { return target is UnityEngine.Object o && o == null; }
        }

        internal abstract void Startup();

        internal abstract void Render(float time, bool newLoop);

        internal void Advance(float dt)
        {
            if (!active || !isPlaying || isComplete) return;
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            Goto(position + dt);
        }

        internal void Goto(double to)
        {
            if (!active) return;
            double full = FullDuration;
            if (isComplete)
            {
                if (to >= full) return;
                isComplete = false;
            }
            if (!startupDone)
            {
                startupDone = true;
                if (!Safely(Startup)) return;
            }
            bool complete = to >= full;
            if (complete) to = full;
            if (to < 0) to = 0;
            position = to;
            int loop;
            float local;
            if (complete)
            {
                loop = loops - 1;
                local = duration;
            }
            else if (duration <= 0f)
            {
                loop = 0;
                local = 0f;
            }
            else
            {
                loop = (int)Math.Floor(to / duration);
                local = (float)(to - (double)loop * duration);
            }
            bool newLoop = loop != lastLoop;
            lastLoop = loop;
            bool backwards = loopType == LoopType.Yoyo && loop % 2 == 1;
            float time = backwards ? duration - local : local;
            if (!Safely(() => Render(time, newLoop && loop > 0 && loopType == LoopType.Restart))) return;
            if (!complete) return;
            isComplete = true;
            isPlaying = false;
            Fire(onComplete);
            if (autoKill && sequenceParent == null) Kill();
        }

        bool Safely(Action step)
        {
            try
            {
                step();
                return true;
            }
            catch (Exception e)
            {
                if (!TargetDestroyed) Debug.LogWarning("DOTween safe mode: a tween was killed because its target or field is missing (" + e.Message + ")");
                Kill();
                return false;
            }
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal void Complete()
        {
            if (!active || loops < 0) return;
            Goto(FullDuration);
        }

        internal virtual void Kill()
        {
            active = false;
            isPlaying = false;
        }
    }
}
