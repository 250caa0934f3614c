// Stand-in for Pixelplacement's tween runner: a DontDestroyOnLoad GameObject made on first use whose
// Update advances every running tween once a frame and drops the finished ones.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pixelplacement.TweenSystem
{
    public class TweenEngine : MonoBehaviour
    {
        static TweenEngine instance;
        static readonly List<TweenBase> tweens = new List<TweenBase>();

        internal static void Add(TweenBase tween)
        {
            if (instance == null)
            {
                // A runner destroyed with its world leaves that world's tweens behind.
                tweens.Clear();
                GameObject runner = new GameObject("Pixelplacement Tween Engine");
                DontDestroyOnLoad(runner);
                instance = runner.AddComponent<TweenEngine>();
            }
            tweens.Add(tween);
        }

        internal static void FinishAll()
        {
            RunEach(tween => tween.Finish());
        }

        internal static void StopAll()
        {
            RunEach(tween => tween.Stop());
        }

        void Update()
        {
            RunEach(tween => tween.Tick());
        }

        // Callbacks may start or finish tweens, so a copy is walked; one failing tween stops no other.
        static void RunEach(Action<TweenBase> step)
        {
            foreach (TweenBase tween in tweens.ToArray())
            {
                try
                {
                    step(tween);
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
            tweens.RemoveAll(tween => tween.Done);
        }
    }
}
