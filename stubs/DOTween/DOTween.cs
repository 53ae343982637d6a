// Stand-in for DOTween's static entry point: creates tweens, keeps the live ones and advances them on each frame tick.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static bool defaultTimeScaleIndependent;
        public static bool defaultAutoKill = true;

        static readonly List<Tween> live = new List<Tween>();

        /// <summary>
        /// Only a float overload exists here; DOTween also offers To for int, vectors, colours and
        /// other types.
        /// </summary>
        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Add(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, null);

        internal static TweenerCore<T> Add<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, object target)
        {
            var tween = new TweenerCore<T>(getter, setter, endValue, duration, lerp) { target = target };
            live.Add(tween);
            Engine.OnFrameTick -= Tick;
            Engine.OnFrameTick += Tick;
            Engine.OnReset -= Clear;
            Engine.OnReset += Clear;
            return tween;
        }

        internal static void Remove(Tween tween) => live.Remove(tween);

        static void Clear() => live.Clear();

        static void Tick()
        {
            foreach (var tween in live.ToArray())
            {
                if (tween.killed) continue;
                if (tween.target is UnityEngine.Object o && o == null)
                {
                    tween.KillQuietly();
                    continue;
                }
                try
                {
                    tween.Step(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: a tween was killed after an error: " + e.Message);
                    tween.KillQuietly();
                }
            }
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (var tween in live.ToArray())
            {
                if (!Equals(tween.target, targetOrId) && !Equals(tween.id, targetOrId)) continue;
                tween.DoKill(complete);
                count++;
            }
            return count;
        }

        public static int KillAll(bool complete = false)
        {
            var all = live.ToArray();
            foreach (var tween in all) tween.DoKill(complete);
            return all.Length;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null && !t.started) t.delay = t.delayLeft = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { if (t != null) t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { if (t != null) t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { if (t != null) t.autoKill = autoKill; return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t?.DoKill(complete);
        public static void Complete(this Tween t) => t?.DoComplete();
        public static void Restart(this Tween t) => t?.DoRestart();
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
        public static bool IsActive(this Tween t) => t != null && !t.killed;
        public static bool IsPlaying(this Tween t) => t.IsActive() && t.playing && !t.completed;
    }
}
