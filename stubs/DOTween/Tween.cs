// Stand-in for DOTween's Tween, Tweener and TweenerCore: a value moved from its start to its end over time, with delay, loops and callbacks (every ease runs linear).
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, InElastic, OutElastic, InOutElastic }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }

    public abstract class Tween
    {
        public object id;
        public object target;
        public bool isIndependentUpdate = DOTween.defaultTimeScaleIndependent;
        public TweenCallback onStart, onUpdate, onComplete, onKill;
        internal float duration, delay, delayLeft, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = DOTween.defaultAutoKill, playing = true, started, completed, killed;

        internal abstract void CaptureStart();
        internal abstract void Apply(float position);

        float Total => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal void Step(float dt)
        {
            if (!playing || completed || killed) return;
            if (delayLeft > 0)
            {
                delayLeft -= dt;
                if (delayLeft > 0) return;
                dt = -delayLeft;
                delayLeft = 0;
            }
            Begin();
            elapsed += dt;
            bool done = elapsed + 1e-5f >= Total;
            if (done) elapsed = Total;
            Goto(elapsed, done);
            onUpdate?.Invoke();
            if (done) Finish();
        }

        void Begin()
        {
            if (started) return;
            started = true;
            CaptureStart();
            onStart?.Invoke();
        }

        void Goto(float time, bool end)
        {
            int loop = 0;
            float t = 1f;
            if (end) loop = Math.Max(loops, 1) - 1;
            else if (duration > 0)
            {
                loop = (int)(time / duration);
                t = time / duration - loop;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) Apply(1f - t);
            else if (loopType == LoopType.Incremental) Apply(loop + t);
            else Apply(t);
        }

        void Finish()
        {
            completed = true;
            onComplete?.Invoke();
            if (autoKill) DoKill(false);
        }

        internal void DoComplete()
        {
            if (killed || completed) return;
            Begin();
            Goto(Total, true);
            onUpdate?.Invoke();
            Finish();
        }

        internal void DoRestart()
        {
            if (killed) return;
            if (started) Goto(0f, false);
            elapsed = 0f;
            delayLeft = delay;
            completed = false;
            playing = true;
        }

        internal void DoKill(bool complete)
        {
            if (killed) return;
            if (complete) DoComplete();
            if (killed) return;
            killed = true;
            DOTween.Remove(this);
            onKill?.Invoke();
        }

        internal void KillQuietly()
        {
            killed = true;
            DOTween.Remove(this);
        }
    }

    /// <summary>
    /// Tweener adds nothing to Tween here; DOTween's Tweener also offers ChangeStartValue,
    /// ChangeEndValue and ChangeValues.
    /// </summary>
    public abstract class Tweener : Tween
    {
    }

    public class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        public T startValue, endValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void CaptureStart() => startValue = getter();
        internal override void Apply(float position) => setter(lerp(startValue, endValue, position));
    }
}
