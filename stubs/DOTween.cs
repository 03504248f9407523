// Stand-in for DOTween (DG.Tweening): linear tweens advanced by the engine stand-in's frames,
// ending exactly on their end value.
namespace DG.Tweening
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public static class ShortcutExtensions
    {
        // Each running tween takes a frame's time and tells whether it has ended.
        private static readonly List<Func<float, bool>> tweens = new();

        public static void DOFade(this Graphic target, float endValue, float duration)
        {
            Run(target.color.a, endValue, duration, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a));
        }

        public static void DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping)
        {
            Run(target.localPosition.x, endValue, duration, x => target.localPosition.x = snapping ? (float)Math.Round(x) : x);
        }

        internal static void Advance(float deltaTime) => tweens.RemoveAll(tween => tween(deltaTime));

        private static void Run(float from, float to, float duration, Action<float> apply)
        {
            float elapsed = 0;
            tweens.Add(deltaTime =>
            {
                elapsed += deltaTime;
                apply(elapsed >= duration ? to : from + (to - from) * elapsed / duration);
                return elapsed >= duration;
            });
        }
    }
}
