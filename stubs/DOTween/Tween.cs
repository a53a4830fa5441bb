// Stand-in for DG.Tweening.Tween / Tweener (DOTween): a tween moves one value over its duration, ticked from EngineLoop.OnFrame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four of DOTween's many eases exist here, so any other ease name will not compile
    /// against this stub.
    /// </summary>
    public enum Ease { Linear, OutQuad, InBack, OutBack }

    /// <summary>
    /// DOTween also has FastBeyond360, WorldAxisAdd and LocalAxisAdd; only Fast exists here.
    /// </summary>
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        static readonly List<Tween> running = new List<Tween>();

        internal UnityEngine.Object target;
        internal float duration, delay, elapsed;
        internal int loops = 1, doneLoops;
        internal Ease ease = Ease.OutQuad;   // DOTween's default ease
        internal TweenCallback onComplete;
        internal bool started, active = true;

        static Tween()
        {
            // Tweens advance only when EngineLoop.OnFrame is raised. DOTween's SetUpdate and its
            // late, fixed and manual update types do not exist here.
            EngineLoop.OnFrame += Tick;
        }

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            running.Add(this);
        }

        internal abstract void Begin();          // reads the start value (unless ChangeStartValue set it)
        internal abstract void Apply(float k);   // k = eased position, 0 = start, 1 = end

        static void Tick()
        {
            foreach (Tween t in running.ToArray())
            {
                if (!t.active) continue;
                if (t.target == null) { t.active = false; continue; }   // target destroyed
                t.Step(Time.deltaTime);
            }
            running.RemoveAll(t => !t.active);
        }

        void Step(float dt)
        {
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
            }
            if (!started) { started = true; Begin(); }
            elapsed += dt;
            while (elapsed >= duration)
            {
                if (loops != -1 && ++doneLoops >= loops)
                {
                    Finish();
                    return;
                }
                elapsed = duration > 0 ? elapsed - duration : 0;
                if (duration <= 0) break;
            }
            Apply(duration > 0 ? Eased(elapsed / duration) : 1);
        }

        float Eased(float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1;
            switch (ease)
            {
                case Ease.OutQuad: return t * (2 - t);
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1 + c3 * (t - 1) * (t - 1) * (t - 1) + c1 * (t - 1) * (t - 1);
                default: return t;
            }
        }

        // Jumps to the end and calls OnComplete (an OnComplete that throws is logged, as DOTween does).
        internal void Finish()
        {
            if (!started) { started = true; Begin(); }
            active = false;
            Apply(1);
            try { onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static int KillAll(UnityEngine.Object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in running.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                n++;
                t.DoKill(complete);
            }
            return n;
        }

        internal static int CountOf(UnityEngine.Object target)
        {
            return running.FindAll(t => t.active && ReferenceEquals(t.target, target)).Count;
        }

        internal void DoKill(bool complete)
        {
            if (complete && loops != -1) Finish();   // an infinitely looping tween can't complete
            active = false;
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration) { }

        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1);
    }

    // A tween of one value of type T, read and written through getter/setter.
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly T end;
        T start;
        bool startSet;

        internal TweenerCore(UnityEngine.Object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
            : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.lerp = lerp;
        }

        internal override void Begin()
        {
            if (!startSet) start = getter();
        }

        internal override void Apply(float k)
        {
            setter(lerp(start, end, k));
        }

        // As DOTween: a value of another type is refused with an error; otherwise the tween rewinds to the new start.
        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
        {
            if (!(newStartValue is T))
            {
                Debug.LogError("DOTween ChangeStartValue: incompatible newStartValue type (is " + newStartValue?.GetType() + ", should be " + typeof(T) + ")");
                return this;
            }
            start = (T)newStartValue;
            startSet = true;
            if (newDuration > 0) duration = newDuration;
            elapsed = 0;
            doneLoops = 0;
            Apply(0);
            return this;
        }
    }
}
