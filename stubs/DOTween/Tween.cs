// Stands in for DOTween's Tween, Tweener and Sequence (DG.Tweening): time-driven interpolation with loops, delay and callbacks.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay;
        internal int loops = 1;
        internal Ease ease = Ease.Linear;
        internal TweenCallback onStart, onComplete;
        internal Sequence owner;
        internal bool started, completed, killed;
        float waited, elapsed;
        int loopsDone;

        protected Tween() => DOTween.Add(this);

        internal bool IsOver => completed || killed;

        /// <summary>Moves the tween on by dt; gives the time left over once it has completed, else -1.</summary>
        internal float Advance(float dt)
        {
            if ((object)target != null && target == null) killed = true;
            if (IsOver) return killed ? -1 : dt;
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay) return -1;
                dt = waited - delay;
            }
            if (!started)
            {
                started = true;
                Begin();
                onStart?.Invoke();
            }
            elapsed += dt;
            while (elapsed >= duration)
            {
                Apply(duration);
                if (killed) return -1;
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops)
                {
                    completed = true;
                    onComplete?.Invoke();
                    return elapsed - duration;
                }
                elapsed -= duration;
                Rewind();
                if (duration <= 0) return -1;
            }
            Apply(elapsed);
            return -1;
        }

        /// <summary>Back to the state before its first update (a sequence replays its parts each loop).</summary>
        internal void Restart()
        {
            started = completed = false;
            waited = elapsed = 0;
            loopsDone = 0;
            Rewind();
        }

        protected abstract void Begin();
        protected abstract void Apply(float time);
        protected virtual void Rewind() { }
    }

    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> set;

        Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> set)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.set = set;
        }

        /// <summary>A tween from the value read when it starts to end; lerp(start, end, p) gives the value at eased progress p.</summary>
        internal static Tweener To<T>(UnityEngine.Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            return new Tweener(target, duration, () => start = get(), p => set(p >= 1 ? end : lerp(start, end, p)));
        }

        protected override void Begin() => begin();

        protected override void Apply(float time) => set(duration > 0 && time < duration ? DOTween.Evaluate(ease, time / duration) : 1);
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        int index;
        float position;

        public Sequence Append(Tween t)
        {
            t.owner = this;
            parts.Add(t);
            duration += t.delay + t.duration * Math.Max(t.loops, 1);
            return this;
        }

        protected override void Begin() { }

        // Hands the time since the last update to the parts in turn; at the loop's end every part is run out.
        protected override void Apply(float time)
        {
            float dt = time >= duration ? float.PositiveInfinity : time - position;
            position = time;
            while (index < parts.Count)
            {
                float left = parts[index].Advance(dt);
                if (parts[index].killed) { killed = true; return; }
                if (left < 0) return;
                dt = left;
                index++;
            }
        }

        protected override void Rewind()
        {
            index = 0;
            position = 0;
            foreach (var t in parts) t.Restart();
        }
    }
}
