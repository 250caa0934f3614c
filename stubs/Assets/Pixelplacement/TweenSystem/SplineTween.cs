// Stand-in for Pixelplacement.TweenSystem.SplineTween: moves a transform along a Spline from one
// percentage of it to another, optionally turning it to face the way it travels.
using System;
using UnityEngine;

namespace Pixelplacement.TweenSystem
{
    public class SplineTween : TweenBase
    {
        readonly Spline spline;
        readonly Transform target;
        readonly float startPercentage;
        readonly float endPercentage;
        readonly bool faceDirection;
        readonly Action<GameObject> completeCallback;

        internal SplineTween(Spline spline, Transform target, float startPercentage, float endPercentage, bool faceDirection,
            float duration, float delay, AnimationCurve easeCurve, Action startCallback, Action<GameObject> completeCallback,
            bool obeyTimescale)
            : base(duration, delay, easeCurve, startCallback, obeyTimescale)
        {
            this.spline = spline;
            this.target = target;
            this.startPercentage = startPercentage;
            this.endPercentage = endPercentage;
            this.faceDirection = faceDirection;
            this.completeCallback = completeCallback;
        }

        protected override bool TargetLost => target == null || spline == null;

        protected override void Operation(float percentage)
        {
            float along = Mathf.LerpUnclamped(startPercentage, endPercentage, percentage);
            target.position = spline.GetPosition(along);
            if (!faceDirection)
                return;
            Vector3 direction = spline.GetDirection(along) * (endPercentage >= startPercentage ? 1f : -1f);
            if (direction != Vector3.zero)
                target.rotation = Quaternion.LookRotation(direction);
        }

        protected override void RunCompleteCallback()
        {
            completeCallback?.Invoke(target.gameObject);
        }
    }
}
