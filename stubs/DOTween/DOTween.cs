// Stand-in for DOTween (DG.Tweening), written from the game's calls: tweens run in game time, driven by one
// "[DOTween]" object's Update, and end early when their target is destroyed. Easing is linear.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal UnityEngine.Object target;
        internal float delay;
        internal float duration;
        internal Action startup;
        internal Action<float> apply;
        private float elapsed;
        private bool started;

        /// <summary>Advances by dt; false once the tween has ended.</summary>
        internal bool Step(float dt)
        {
            if (!target)
            {
                return false;
            }
            elapsed += dt;
            if (elapsed < delay)
            {
                return true;
            }
            if (!started)
            {
                started = true;
                startup?.Invoke();
            }
            float t = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
            apply(t);
            return t < 1f;
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }

    public static class ShortcutExtensions43
    {
        /// <summary>Fades the renderer's colour from what it is when the tween starts (after any delay) to endValue.</summary>
        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color from = target.color;
            var tween = new Tweener { target = target, duration = duration };
            tween.startup = () => from = target.color;
            tween.apply = t => target.color = new Color(from.r + (endValue.r - from.r) * t, from.g + (endValue.g - from.g) * t,
                from.b + (endValue.b - from.b) * t, from.a + (endValue.a - from.a) * t);
            TweenRunner.Add(tween);
            return tween;
        }
    }

    /// <summary>A move that the scene sets up (end position and duration) from where the object stands when the scene loads.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endPosition;
        public float duration = 1f;
        private Vector3 startPosition;
        private Tween tween;

        private void Awake()
        {
            startPosition = transform.localPosition;
        }

        /// <summary>Replays the move from its start.</summary>
        public void DORestart()
        {
            TweenRunner.Kill(tween);
            transform.localPosition = startPosition;
            tween = new Tweener { target = this, duration = duration, apply = t => transform.localPosition = startPosition + (endPosition - startPosition) * t };
            TweenRunner.Add(tween);
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner runner;
        private List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            runner.tweens.Add(tween);
        }

        internal static void Kill(Tween tween)
        {
            if (runner != null)
            {
                runner.tweens.Remove(tween);
            }
        }

        private void Update()
        {
            tweens.RemoveAll(t => !t.Step(Time.deltaTime));
        }
    }
}
