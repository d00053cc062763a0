// Stand-in for DOTween (DG.Tweening): only the tweens that the scripts use. A tween goes from where
// its value is to the end value over its duration on the frame time, eased (OutQuad unless set),
// lands on the end value and then calls OnComplete; a destroyed target stops its tweens.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        OutBack,
        InBack,
        OutCirc
    }

    public enum LoopType
    {
        Yoyo
    }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal TweenCallback onComplete;

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        // Yoyo: odd loops play back to the start.
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal float Eased(float p)
        {
            const float s = 1.70158f;
            if (p >= 1)
            {
                return 1;
            }
            switch (ease)
            {
                case Ease.OutBack:
                    p -= 1;
                    return p * p * ((s + 1) * p + s) + 1;
                case Ease.InBack:
                    return p * p * ((s + 1) * p - s);
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1 - (p - 1) * (p - 1));
                default:
                    return -p * (p - 2);
            }
        }
    }

    // Runs every tween from its Update, on one hidden object kept across scenes, as DOTween does.
    class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(UnityEngine.Object target, float duration, Action<float> apply)
        {
            if (instance == null)
            {
                var holder = new GameObject("[DOTween]");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<DOTweenComponent>();
            }
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Kill(UnityEngine.Object target)
        {
            tweens.RemoveAll(t => t.target == target);
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (!tweens.Contains(t))
                {
                    continue;
                }
                if (t.target == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                float total = t.duration * t.loops;
                t.elapsed = Math.Min(t.elapsed + Time.deltaTime, total);
                int loop = t.duration > 0 ? Math.Min((int)(t.elapsed / t.duration), t.loops - 1) : t.loops - 1;
                float p = t.duration > 0 ? (t.elapsed - loop * t.duration) / t.duration : 1;
                t.apply(t.Eased(loop % 2 == 1 ? 1 - p : p));
                if (t.elapsed >= total)
                {
                    tweens.Remove(t);
                    if (t.onComplete != null)
                    {
                        t.onComplete();
                    }
                }
            }
        }
    }

    // Only UI.cs looks for it, and destroys it.
    public class DOTweenPath : MonoBehaviour
    {
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float from, float to, float p)
        {
            return from + (to - from) * p;
        }

        /// <summary>
        /// The complete argument is ignored here, so the target's tweens are dropped where they
        /// stand and OnComplete is not called. DOTween, given true, first sends them to their end.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            DOTweenComponent.Kill(target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            return DOTweenComponent.Add(target, duration, p => target.localScale = new Vector3(Lerp(from.x, endValue, p), Lerp(from.y, endValue, p), Lerp(from.z, endValue, p)));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = target.anchoredPosition.x;
            return DOTweenComponent.Add(target, duration, p => target.anchoredPosition.x = Snap(Lerp(from, endValue, p), snapping));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = target.anchoredPosition.y;
            return DOTweenComponent.Add(target, duration, p => target.anchoredPosition.y = Snap(Lerp(from, endValue, p), snapping));
        }

        // Moves at random within strength, shrinking as it goes, and comes back to the start.
        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, float strength, int vibrato, float randomness, bool snapping = false)
        {
            // vibrato and randomness are ignored here and each frame takes a fresh random offset,
            // whereas DOTween uses both to shape the shake.
            Vector2 from = target.anchoredPosition;
            return DOTweenComponent.Add(target, duration, p =>
            {
                float reach = strength * (1 - p);
                target.anchoredPosition = new Vector2(Snap(from.x + UnityEngine.Random.Range(-reach, reach), snapping), Snap(from.y + UnityEngine.Random.Range(-reach, reach), snapping));
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = target.fillAmount;
            return DOTweenComponent.Add(target, duration, p => target.fillAmount = Lerp(from, endValue, p));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float from = target.color.a;
            return DOTweenComponent.Add(target, duration, p => target.color.a = Lerp(from, endValue, p));
        }

        static float Snap(float value, bool snapping)
        {
            return snapping ? (float)Math.Round(value) : value;
        }
    }
}
