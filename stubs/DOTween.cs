// Stand-in for the DOTween plug-in (DG.Tweening): a slider's value moves to its end over game time
// in a coroutine on the slider, then the callback runs once. Written for this project; not
// DOTween's code.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        TweenCallback onComplete;
        internal Coroutine coroutine;

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public YieldInstruction WaitForCompletion()
        {
            return coroutine;
        }

        internal IEnumerator Run(Slider target, float endValue, float duration, bool snapping)
        {
            float start = target.value, elapsed = 0f;
            do
            {
                yield return null;
                elapsed += Time.deltaTime;
                float value = start + (endValue - start) * Math.Min(1f, duration > 0f ? elapsed / duration : 1f);
                target.value = snapping ? (float)Math.Round(value) : value;
            } while (elapsed < duration);
            if (onComplete != null)
                onComplete();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping)
        {
            Tweener tweener = new Tweener();
            tweener.coroutine = target.StartCoroutine(tweener.Run(target, endValue, duration, snapping));
            return tweener;
        }
    }
}
