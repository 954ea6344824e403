// Stands in for DOTween (DG.Tweening): tweens, sequences and the shortcuts the game calls, run on engine frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad }
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration, delay, time;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Func<Action<float>> start;
        internal Action<float> apply;
        internal UnityEngine.Object target;
        internal Sequence parent;
        internal bool killed, paused;

        internal Tween() { TweenRunner.Get().tweens.Add(this); }

        internal virtual bool Advance(float dt)
        {
            apply ??= start();
            time += dt;
            float p = time + 1e-4f >= duration ? 1 : time / duration;
            apply(ease == Ease.Linear ? p : ease == Ease.InQuad ? p * p : p * (2 - p));
            return p >= 1;
        }

        internal bool Update(float dt)
        {
            if (killed || target is not null && target == null) return true;
            if (paused) return false;
            if (delay > 1e-4f) { delay -= dt; return false; }
            if (!Advance(dt)) return false;
            killed = true;
            onComplete?.Invoke();
            return true;
        }

        public void Kill(bool complete = false)
        {
            if (complete && !killed)
            {
                while (!Advance(float.PositiveInfinity)) { }
                killed = true;
                onComplete?.Invoke();
            }
            killed = true;
        }

        public void Pause() => paused = true;
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        readonly List<Tween> list = new List<Tween>();

        public Sequence Append(Tween t)
        {
            t.parent = this;
            list.Add(t);
            return this;
        }

        internal override bool Advance(float dt)
        {
            // A child starts on the frame after the previous one ends, and that frame's leftover
            // time is dropped; DOTween's Sequence instead places each appended tween right after
            // the previous one on a single timeline.
            if (list.Count > 0 && list[0].Update(dt)) list.RemoveAt(0);
            return list.Count == 0;
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long end, float duration) =>
            Make(null, duration, () => { long a = getter(); return p => setter(a + (long)Math.Round((end - a) * (double)p)); });

        public static Tweener To(DOSetter<float> setter, float from, float to, float duration) =>
            Make(null, duration, () => p => setter(from * (1 - p) + to * p));

        public static Sequence Sequence() => new Sequence();

        internal static Tweener Make(UnityEngine.Object target, float duration, Func<Action<float>> start) =>
            new Tweener { target = target, duration = duration, start = start };
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            DOTween.Make(t, duration, () => { Vector3 a = t.localScale; return p => t.localScale = a * (1 - p) + end * p; });

        public static Tweener DOMoveX(this Transform t, float end, float duration) =>
            DOTween.Make(t, duration, () =>
            {
                float a = t.position.x;
                return p => { Vector3 v = t.position; v.x = a * (1 - p) + end * p; t.position = v; };
            });

        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration) =>
            DOTween.Make(t, duration, () =>
            {
                var pts = new List<Vector3> { t.localPosition };
                pts.AddRange(path);
                return p =>
                {
                    // Each segment gets an equal share of the duration whatever its length,
                    // whereas DOTween's path tweens spread the time along the whole path by
                    // length.
                    float f = p * (pts.Count - 1);
                    int i = Math.Min((int)f, pts.Count - 2);
                    if (i >= 0) t.localPosition = pts[i] * (1 - (f - i)) + pts[i + 1] * (f - i);
                };
            });

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float duration) =>
            DOTween.Make(t, duration, () => { Vector2 a = t.anchoredPosition; return p => t.anchoredPosition = a * (1 - p) + end * p; });

        public static Tweener DOAnchorPosY(this RectTransform t, float end, float duration) =>
            DOTween.Make(t, duration, () =>
            {
                float a = t.anchoredPosition.y;
                return p => { Vector2 v = t.anchoredPosition; v.y = a * (1 - p) + end * p; t.anchoredPosition = v; };
            });

        public static Tweener DOFillAmount(this Image img, float end, float duration) =>
            DOTween.Make(img, duration, () => { float a = img.fillAmount; return p => img.fillAmount = a * (1 - p) + end * p; });

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
    }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        internal readonly List<Tween> tweens = new List<Tween>();

        internal static TweenRunner Get()
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                runner = go.AddComponent<TweenRunner>();
                DontDestroyOnLoad(go);
            }
            return runner;
        }

        void Update()
        {
            foreach (var t in tweens.ToArray())
                if (t.parent != null || t.Update(Time.deltaTime)) tweens.Remove(t);
        }

        void OnDestroy() => tweens.Clear();
    }
}
