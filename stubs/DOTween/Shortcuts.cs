// Stand-in for DOTween's shortcuts (DG.Tweening): the DO... calls that make a tween of a
// transform, a renderer, a UI graphic or a material, and the DOTweenAnimation component.
using System;
using System.Linq;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener To(UnityEngine.Object target, float duration, Func<Tweener, Action<float>> startup) =>
            new Tweener(target, duration, startup);

        static Tweener Axis(Transform t, float duration, float end, int axis, bool local) => To(t, duration, tw =>
        {
            var from = local ? t.localPosition : t.position;
            float start = axis == 0 ? from.x : from.y, to = tw.isRelative ? start + end : end;
            return k =>
            {
                var p = local ? t.localPosition : t.position;
                if (axis == 0) p.x = start + (to - start) * k; else p.y = start + (to - start) * k;
                if (local) t.localPosition = p; else t.position = p;
            };
        });

        internal static Tweener Move(Transform t, Vector3 endValue, float duration, bool local) => To(t, duration, tw =>
        {
            var from = local ? t.localPosition : t.position;
            var to = tw.isRelative ? from + endValue : endValue;
            return k =>
            {
                if (local) t.localPosition = Vector3.Lerp(from, to, k); else t.position = Vector3.Lerp(from, to, k);
            };
        });

        /// <summary>
        /// snapping is ignored in this stub, here and in the axis moves below, unlike DOTween,
        /// where true rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => Move(t, endValue, duration, false);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, duration, endValue, 0, false);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, duration, endValue, 1, false);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, duration, endValue, 0, true);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, duration, endValue, 1, true);

        /// <summary>Turns each angle the short way round to its end value.</summary>
        static Tweener Rotate(Transform t, Vector3 endValue, float duration, bool local) => To(t, duration, tw =>
        {
            var from = local ? t.localEulerAngles : t.eulerAngles;
            var by = tw.isRelative ? endValue : new Vector3(Mathf.DeltaAngle(from.x, endValue.x), Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
            return k =>
            {
                if (local) t.localEulerAngles = from + by * k; else t.eulerAngles = from + by * k;
            };
        });

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) => Rotate(t, endValue, duration, false);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration) => Rotate(t, endValue, duration, true);

        static Vector3 Shake(Vector3 strength, float k, bool fadeOut)
        {
            float scale = fadeOut ? 1 - k : 1;
            return new Vector3(UnityEngine.Random.Range(-1f, 1f) * strength.x, UnityEngine.Random.Range(-1f, 1f) * strength.y, UnityEngine.Random.Range(-1f, 1f) * strength.z) * scale;
        }

        /// <summary>Random offsets within the strength; back at the start when done.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) => To(t, duration, tw =>
        {
            var from = t.localPosition;
            return k => t.localPosition = k >= 1 ? from : from + Shake(strength, k, fadeOut);
        });

        /// <summary>
        /// Both shakes ignore vibrato, randomness and snapping in this stub and take a fresh random
        /// offset within the strength each frame, unlike DOTween, where vibrato sets how much the
        /// target shakes and randomness how much each shake's direction varies.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            t.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);

        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true) => To(t, duration, tw =>
        {
            var from = t.localEulerAngles;
            return k => t.localEulerAngles = k >= 1 ? from : from + Shake(strength, k, fadeOut);
        });

        static Tweener ColorTo(UnityEngine.Object target, float duration, Func<Color> get, Action<Color> set, Func<Color, Color> end) => To(target, duration, tw =>
        {
            var from = get();
            var to = end(from);
            return k => set(Color.Lerp(from, to, k));
        });

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            ColorTo(r, duration, () => r.color, c => r.color = c, c => new Color(c.r, c.g, c.b, endValue));
        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            ColorTo(g, duration, () => g.color, c => g.color = c, c => new Color(c.r, c.g, c.b, endValue));
        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            ColorTo(r, duration, () => r.color, c => r.color = c, c => endValue);
        public static Tweener DOColor(this Material m, Color endValue, float duration) =>
            ColorTo(null, duration, () => m.color, c => m.color = c, c => endValue);

        /// <summary>From where the transform stands through the waypoints (and back, once closed with SetOptions).</summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            var tween = To(t, duration, tw =>
            {
                var options = tw.pathOptions;
                var points = new[] { t.position }.Concat(path).Concat(options.closePath ? new[] { t.position } : new Vector3[0]).ToList();
                return k =>
                {
                    var at = PathMath.Evaluate(points, pathType, k);
                    t.position = at;
                    if (options.lookAhead < 0) return;
                    float ahead = k + options.lookAhead;
                    var facing = PathMath.Evaluate(points, pathType, options.closePath ? ahead % 1 : Math.Min(ahead, 1)) - at;
                    if (facing.magnitude > 1e-5f) t.rotation = Quaternion.LookRotation(facing);
                };
            });
            tween.pathOptions = new PathOptions();
            return tween;
        }

        public static Tweener SetOptions(this Tweener t, bool closePath)
        {
            if (t?.pathOptions != null) t.pathOptions.closePath = closePath;
            return t;
        }

        public static Tweener SetLookAt(this Tweener t, float lookAhead)
        {
            if (t?.pathOptions != null) t.pathOptions.lookAhead = lookAhead;
            return t;
        }
    }

    public enum DOTweenAnimationType { Move, LocalMove, Rotate }

    /// <summary>One tween of its own transform, set by its fields; it stays after completing, to be played again.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public Vector3 endValueV3;
        public float duration = 1;
        public int loops = 1;
        public LoopType loopType;
        public Ease easeType = Ease.OutQuad;
        public bool isRelative;
        public bool autoPlay = true;
        [NonSerialized] Tween tween;

        Tween Tween
        {
            get
            {
                if (tween != null) return tween;
                var t = transform;
                tween = animationType == DOTweenAnimationType.Rotate ? t.DORotate(endValueV3, duration)
                    : ShortcutExtensions.Move(t, endValueV3, duration, animationType == DOTweenAnimationType.LocalMove);
                tween.SetLoops(loops, loopType).SetEase(easeType).SetRelative(isRelative);
                // Always kept after completing in this stub, unlike DOTween's component, which
                // kills its tween on completion unless its autoKill is turned off.
                tween.autoKill = false;
                tween.playing = autoPlay;
                return tween;
            }
        }

        void Start() => _ = Tween;

        public void DOPlay() => Tween.playing = true;
        public void DOPause() => Tween.playing = false;
        public void DORestart() => Tween.Restart();
        public void DORewind()
        {
            Tween.Rewind();
            Tween.playing = false;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public class PathOptions
    {
        public bool closePath;
        /// <summary>Below zero the path does not turn its target.</summary>
        public float lookAhead = -1;
    }
}

namespace DG.Tweening.Plugins.Core
{
    public static class PathMath
    {
        /// <summary>The point at k (0..1) along the path, each segment taking an equal share.</summary>
        public static Vector3 Evaluate(System.Collections.Generic.List<Vector3> points, PathType type, float k)
        {
            int segments = points.Count - 1;
            if (segments < 1) return points[0];
            int i = Math.Min((int)(Mathf.Clamp01(k) * segments), segments - 1);
            float u = Mathf.Clamp01(k) * segments - i;
            Vector3 p1 = points[i], p2 = points[i + 1];
            if (type == PathType.Linear) return Vector3.Lerp(p1, p2, u);
            Vector3 p0 = points[Math.Max(i - 1, 0)], p3 = points[Math.Min(i + 2, segments)];
            return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
        }
    }
}
