// Stand-in for DOTween (DG.Tweening and the namespaces DG.Tweening.Core, .Plugins.Options and
// .Plugins.Core that the scripts import): tweens and sequences that change their targets over
// scaled game time, run by an updater component with the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InOutSine }
    public enum LoopType { Restart, Yoyo }
    public enum PathType { Linear, CatmullRom }

    public abstract class Tween
    {
        internal float duration, position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative, playing = true, complete, killed, started, autoKill = true;
        internal Action onComplete;
        internal UnityEngine.Object target;

        internal Tween() => DOTweenComponent.Add(this);

        /// <summary>Sets the target for a move of the playhead within one loop.</summary>
        internal abstract void Apply(float from, float to);

        internal virtual bool TargetGone => !ReferenceEquals(target, null) && !target;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Plays on by delta seconds through its loops; Restart loops jump back, Yoyo loops play back.</summary>
        internal void Advance(float delta)
        {
            if (killed || !playing || complete) return;
            if (TargetGone)
            {
                killed = true;
                return;
            }
            while (true)
            {
                bool backward = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
                float next = backward ? position - delta : position + delta;
                if (backward ? next > 0 : next < duration)
                {
                    Apply(position, next);
                    position = next;
                    return;
                }
                float edge = backward ? 0 : duration;
                Apply(position, edge);
                position = edge;
                delta = Math.Abs(next - edge);
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    complete = true;
                    killed = autoKill;
                    onComplete?.Invoke();
                    return;
                }
                if (loopType == LoopType.Restart)
                {
                    Apply(duration, 0);
                    position = 0;
                }
                if (duration <= 0) return;
            }
        }

        /// <summary>Puts a tween nested in a sequence at this much time from its own start.</summary>
        internal void Goto(float elapsed)
        {
            int loop = duration > 0 ? (int)(elapsed / duration) : 0;
            float at = duration > 0 ? elapsed - loop * duration : 0;
            if (loops > 0 && loop >= loops)
            {
                loop = loops - 1;
                at = duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) at = duration - at;
            Apply(position, at);
            position = at;
        }

        internal void Rewind()
        {
            if (started) Apply(position, 0);
            position = 0;
            completedLoops = 0;
            complete = false;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                default: return t * (2 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Tweener, Action<float>> startup;
        Action<float> setter;
        internal Plugins.Options.PathOptions pathOptions;

        /// <summary>startup captures the start value when the tween first plays and gives the setter.</summary>
        internal Tweener(UnityEngine.Object target, float duration, Func<Tweener, Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }

        internal override void Apply(float from, float to)
        {
            if (TargetGone) return;
            setter ??= startup(this);
            started = true;
            setter(duration <= 0 ? 1 : Evaluate(ease, Mathf.Clamp01(to / duration)));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> entries = new List<(float, Tween)>();

        internal Sequence() { duration = 0; }

        internal override bool TargetGone => entries.Any(e => e.tween.TargetGone);

        internal void Add(float start, Tween tween)
        {
            if (killed || tween == null || tween.killed) return;
            DOTweenComponent.Remove(tween);
            entries.Add((start, tween));
            // A nested tween set to -1 loops makes the sequence endless in this stub, unlike
            // DOTween, which plays such a tween once when it is nested in a Sequence.
            duration = Math.Max(duration, start + tween.FullDuration);
        }

        /// <summary>
        /// Moves the playhead: going forward, the tweens it passes play in order; going back,
        /// the ones already played rewind in reverse order.
        /// </summary>
        internal override void Apply(float from, float to)
        {
            started = true;
            if (to >= from)
            {
                foreach (var (start, tween) in entries)
                    if (start <= to && start + tween.FullDuration >= from) tween.Goto(Math.Min(to - start, tween.FullDuration));
            }
            else
            {
                for (int i = entries.Count - 1; i >= 0; i--)
                {
                    var (start, tween) = entries[i];
                    if (tween.started && start <= from && start + tween.FullDuration >= to) tween.Goto(Math.Max(to - start, 0));
                }
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    /// <summary>The calls on a tween; like DOTween's, each one does nothing on a null tween.</summary>
    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            // Applied even after the tween has started, unlike DOTween, where SetLoops then has no
            // effect.
            if (t != null)
            {
                t.loops = loops;
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t != null) t.isRelative = isRelative;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null) t.playing = true;
            return t;
        }

        public static void Kill(this Tween t)
        {
            if (t != null) t.killed = true;
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || t.killed) return;
            t.Rewind();
            t.playing = true;
        }

        /// <summary>Adds the tween at the sequence's end.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s?.Add(s.duration, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s?.Add(atPosition, t);
            return s;
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The updater: plays every running tween on with each engine frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tween> tweens = new List<Tween>();

        static DOTweenComponent Instance
        {
            get
            {
                if (!instance)
                {
                    var go = new GameObject("[DOTween]");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<DOTweenComponent>();
                }
                return instance;
            }
        }

        internal static void Add(Tween t) => Instance.tweens.Add(t);
        internal static void Remove(Tween t) => Instance.tweens.Remove(t);

        void Update()
        {
            foreach (var t in tweens.ToList()) t.Advance(Time.deltaTime);
            tweens.RemoveAll(t => t.killed);
        }
    }
}
