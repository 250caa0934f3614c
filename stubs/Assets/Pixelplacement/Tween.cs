// Stand-in for Pixelplacement.Tween: starts tweens (a transform along a Spline), finishes or stops
// them all at once, and holds the ease curves, built from keyframes, that the scripts pass.
using System;
using Pixelplacement.TweenSystem;
using UnityEngine;

namespace Pixelplacement
{
    public static class Tween
    {
        public enum LoopType
        {
            None
        }

        // Slow start: value t squared.
        public static AnimationCurve EaseIn { get; } =
            new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 2f, 0f));

        // Slow start and end: value 3t^2 - 2t^3.
        public static AnimationCurve EaseInOut { get; } =
            new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));

        // Moves target along spline from startPercentage to endPercentage of it over duration seconds,
        // after delay seconds; completeCallback gets the target's GameObject.
        public static TweenBase Spline(Spline spline, Transform target, float startPercentage, float endPercentage,
            bool faceDirection, float duration, float delay, AnimationCurve easeCurve = null,
            LoopType loop = LoopType.None, Action startCallback = null, Action<GameObject> completeCallback = null,
            bool obeyTimescale = true)
        {
            SplineTween tween = new SplineTween(spline, target, startPercentage, endPercentage, faceDirection,
                duration, delay, easeCurve, startCallback, completeCallback, obeyTimescale);
            TweenEngine.Add(tween);
            return tween;
        }

        // Every running tween jumps to its end value and runs its callbacks.
        public static void FinishAll()
        {
            TweenEngine.FinishAll();
        }

        // Every running tween stays where it is and runs no more callbacks.
        public static void StopAll()
        {
            TweenEngine.StopAll();
        }
    }
}
