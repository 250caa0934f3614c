// Stand-in for Pixelplacement.TweenSystem.TweenBase: one tween's clock. After its delay it runs the
// start callback, then applies the eased percentage of its duration each frame, and at the end
// applies exactly the end value and runs the complete callback. The TweenEngine drives it.
using System;
using UnityEngine;

namespace Pixelplacement.TweenSystem
{
    public abstract class TweenBase
    {
        readonly float duration;
        readonly float delay;
        readonly AnimationCurve easeCurve;
        readonly Action startCallback;
        readonly bool obeyTimescale;
        readonly int createdFrame;
        float elapsed;
        bool started;

        protected TweenBase(float duration, float delay, AnimationCurve easeCurve, Action startCallback, bool obeyTimescale)
        {
            this.duration = duration;
            this.delay = delay;
            this.easeCurve = easeCurve;
            this.startCallback = startCallback;
            this.obeyTimescale = obeyTimescale;
            createdFrame = Time.frameCount;
        }

        internal bool Done { get; private set; }

        // True when the object the tween acts on has been destroyed.
        protected abstract bool TargetLost { get; }

        // Applies the tween at percentage (0 = start value, 1 = end value).
        protected abstract void Operation(float percentage);

        protected abstract void RunCompleteCallback();

        // One frame; a tween begins on the frame after the one that made it.
        internal void Tick()
        {
            if (Done || Time.frameCount == createdFrame)
                return;
            elapsed += obeyTimescale ? Time.deltaTime : Time.unscaledDeltaTime;
            if (elapsed < delay || !Begin())
                return;
            float time = elapsed - delay;
            if (time < duration)
                Operation(easeCurve != null ? easeCurve.Evaluate(time / duration) : time / duration);
            else
                End();
        }

        // Ends where it is, with no more callbacks.
        internal void Stop()
        {
            Done = true;
        }

        // Jumps to the end at once, with the callbacks not yet run.
        internal void Finish()
        {
            if (Begin())
                End();
        }

        bool Begin()
        {
            if (!Done && !started && !TargetLost)
            {
                started = true;
                startCallback?.Invoke();
            }
            if (!Done && TargetLost)
                Done = true;
            return !Done;
        }

        void End()
        {
            Operation(1f);
            Done = true;
            RunCompleteCallback();
        }
    }
}
