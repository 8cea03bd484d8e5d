// Stand-in for DOTween (DG.Tweening): sequences of intervals and callbacks and float tweens,
// advanced every frame by a runner behaviour, paused and played by id.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        internal object id;
        internal bool isPlaying = true;
        internal bool isKilled;
        internal TweenCallback onComplete;
        protected float elapsed;

        protected Tween()
        {
            DOTween.Runner.tweens.Add(this);
        }

        protected abstract bool IsComplete { get; }

        protected abstract void Apply();

        /// <summary>
        /// DOTween's Kill takes an optional complete flag that first finishes the tween; this stub
        /// has none and only marks the tween killed.
        /// </summary>
        public void Kill()
        {
            isKilled = true;
        }

        internal void Step(float deltaTime)
        {
            if (!isPlaying || isKilled)
            {
                return;
            }
            elapsed += deltaTime;
            Apply();
            if (IsComplete)
            {
                isKilled = true;
                onComplete?.Invoke();
            }
        }
    }

    public class Sequence : Tween
    {
        private readonly List<(float at, TweenCallback callback)> _callbacks = new List<(float, TweenCallback)>();
        private float _duration;
        private int _next;

        public Sequence AppendInterval(float interval)
        {
            _duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _callbacks.Add((_duration, callback));
            return this;
        }

        protected override bool IsComplete => elapsed >= _duration && _next == _callbacks.Count;

        protected override void Apply()
        {
            while (_next < _callbacks.Count && _callbacks[_next].at <= elapsed)
            {
                _callbacks[_next++].callback();
            }
        }
    }

    /// <summary>
    /// Linear from the value the getter gives on the first step to the end value.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly DOGetter<float> _getter;
        private readonly DOSetter<float> _setter;
        private readonly float _endValue;
        private readonly float _duration;
        private float? _startValue;

        internal Tweener(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _duration = duration;
        }

        protected override bool IsComplete => elapsed >= _duration;

        protected override void Apply()
        {
            _startValue ??= _getter();
            // Progress is linear in this stub, whereas DOTween eases with OutQuad by default
            // unless another ease is set.
            float progress = IsComplete ? 1 : elapsed / _duration;
            _setter(_startValue.Value + (_endValue - _startValue.Value) * progress);
        }
    }

    public static class DOTween
    {
        private static TweenRunner _runner;

        internal static TweenRunner Runner
        {
            get
            {
                if (_runner == null || !_runner.gameObject.scene.isLoaded)
                {
                    var go = new GameObject("[DOTween]");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    _runner = go.AddComponent<TweenRunner>();
                }
                return _runner;
            }
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(getter, setter, endValue, duration);
        }

        /// <summary>
        /// Returns how many tweens with that id were paused.
        /// </summary>
        public static int Pause(object id)
        {
            return SetPlaying(id, false);
        }

        public static int Play(object id)
        {
            return SetPlaying(id, true);
        }

        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            // This stub only sizes one shared list to the sum of both counts, whereas DOTween sets
            // the tweener and sequence capacities separately.
            Runner.tweens.Capacity = Math.Max(Runner.tweens.Count, tweenersCapacity + sequencesCapacity);
        }

        private static int SetPlaying(object id, bool playing)
        {
            int changed = 0;
            foreach (Tween tween in Runner.tweens)
            {
                if (Equals(tween.id, id) && tween.isPlaying != playing)
                {
                    tween.isPlaying = playing;
                    changed++;
                }
            }
            return changed;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T tween, object id) where T : Tween
        {
            tween.id = id;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                tween.Step(Time.deltaTime);
            }
            tweens.RemoveAll(tween => tween.isKilled);
        }
    }
}
