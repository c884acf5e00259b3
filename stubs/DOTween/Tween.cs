// Stand-in for DOTween's Tween, Tweener and Sequence (DG.Tweening): Vector3 tweens with OutQuad
// ease and loops, and sequences that drive their nested tweens by time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, started;
        internal double elapsed;

        /// <summary>Length of one loop in seconds.</summary>
        internal abstract double Length { get; }
        internal double FullLength { get { return Length * loops; } }
        internal virtual void Startup() { }
        /// <summary>Sets the value at time t within one loop.</summary>
        internal abstract void Apply(double t);

        /// <summary>Sets the value at elapsed time e over all loops; returns true once finished.</summary>
        internal bool Goto(double e)
        {
            if (!started) { started = true; Startup(); }
            double d = Length;
            bool done = loops >= 0 && e >= d * loops;
            int loop = done ? Math.Max(loops - 1, 0) : (int)(e / d);
            double t = done ? d : e - loop * d;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? d - t : t);
            return done;
        }
    }

    public class Tweener : Tween
    {
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        readonly float duration;
        Vector3 from, to;

        internal Tweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.duration = duration;
            to = endValue;
        }

        internal override double Length { get { return duration; } }

        internal override void Startup()
        {
            from = getter();
            if (relative) to = from + to;
        }

        internal override void Apply(double t)
        {
            double x = duration > 0 ? t / duration : 1;
            setter(from + (to - from) * (float)(x * (2 - x)));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(double at, Tween tween)> items = new List<(double, Tween)>();
        double lastStart, length;

        internal override double Length { get { return length; } }

        public float Duration() { return (float)length; }

        public Sequence Append(Tween t) { lastStart = length; return Add(length, t); }

        /// <summary>Starts with the last appended or joined tween.</summary>
        public Sequence Join(Tween t) { return Add(lastStart, t); }

        public Sequence Insert(float atPosition, Tween t) { return Add(atPosition, t); }

        Sequence Add(double at, Tween t)
        {
            DOTween.active.Remove(t);
            items.Add((at, t));
            length = Math.Max(length, at + t.FullLength);
            return this;
        }

        /// <summary>Starts nested tweens once t reaches them and sets each started one to its time.</summary>
        internal override void Apply(double t)
        {
            foreach (var (at, tween) in items)
                if (tween.started || t >= at) tween.Goto(Math.Clamp(t - at, 0, tween.FullLength));
        }
    }
}
