// Stand-in for the DOTween library: tweens that interpolate linearly, loop, yoyo, complete and can
// be killed or waited on, driven once a frame with scaled time by a hidden persistent updater.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public static class DOTween
    {
        private static DOTweenUpdater _updater;

        /// <summary>
        /// In safe mode a tween whose target was destroyed is killed quietly instead of failing.
        /// </summary>
        internal static bool useSafeMode = true;

        /// <summary>
        /// Creates the updater; tweens are never recycled here and every message goes to the log.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
            DOTween.useSafeMode = useSafeMode;
            Updater();
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Play(new ValueTweener<Vector3>(null, () => getter(), x => setter(x), endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        }

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            Updater().tweens.Add(sequence);
            return sequence;
        }

        internal static T Play<T>(T tween) where T : Tween
        {
            Updater().tweens.Add(tween);
            return tween;
        }

        internal static int Kill(object target)
        {
            int killed = 0;
            foreach (Tween tween in Updater().tweens)
            {
                if (tween.active && tween.target == target)
                {
                    tween.active = false;
                    killed++;
                }
            }
            return killed;
        }

        private static DOTweenUpdater Updater()
        {
            if (_updater == null)
            {
                GameObject go = new GameObject("[DOTween]");
                go.hidden = true;
                UnityEngine.Object.DontDestroyOnLoad(go);
                _updater = go.AddComponent<DOTweenUpdater>();
            }
            return _updater;
        }
    }

    internal sealed class DOTweenUpdater : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        private void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active)
                    continue;
                if (DOTween.useSafeMode && tween.target is UnityEngine.Object target && target == null)
                    tween.active = false;
                else
                    tween.Step(Time.deltaTime);
            }
            tweens.RemoveAll(tween => !tween.active);
        }
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isRelative;
        internal TweenCallback onComplete;
        internal bool active = true;
        private bool _started;
        private float _elapsed;

        /// <summary>
        /// With loops, infinite for a tween that loops for ever.
        /// </summary>
        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops)
                return duration;
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        /// <summary>Takes the start value, on the first update; a sequence has none of its own.</summary>
        internal virtual void Begin()
        {
        }

        /// <summary>Sets the target at a share of one loop, 0 to 1.</summary>
        internal abstract void Apply(float progress);

        internal void Step(float deltaTime)
        {
            _elapsed += deltaTime;
            float full = Duration(true);
            Goto(Math.Min(_elapsed, full));
            if (_elapsed >= full)
            {
                active = false;
                onComplete?.Invoke();
            }
        }

        /// <summary>
        /// Puts the tween at a time from its start; odd loops of a Yoyo run backwards.
        /// </summary>
        internal void Goto(float position)
        {
            if (!_started)
            {
                _started = true;
                Begin();
            }
            if (duration <= 0)
            {
                Apply(1f);
                return;
            }
            int loop = (int)(position / duration);
            float progress = position / duration - loop;
            if (loops >= 0 && loop >= loops)
            {
                loop = loops - 1;
                progress = 1f;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                progress = 1f - progress;
            Apply(progress);
        }

        internal bool Started
        {
            get { return _started; }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly T _endValue;
        private readonly Func<T, T, float, T> _lerp;
        private readonly Func<T, T, T> _add;
        private T _from;
        private T _to;

        internal ValueTweener(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target;
            this.duration = duration;
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _lerp = lerp;
            _add = add;
        }

        internal override void Begin()
        {
            _from = _getter();
            _to = isRelative ? _add(_from, _endValue) : _endValue;
        }

        internal override void Apply(float progress)
        {
            _setter(_lerp(_from, _to, progress));
        }
    }

    /// <summary>
    /// Random offsets around the start position that shrink to nothing; it ends on the start.
    /// </summary>
    internal sealed class ShakeTweener : Tweener
    {
        private readonly Transform _transform;
        private readonly Vector3 _strength;
        private readonly int _vibrato;
        private Vector3 _start;
        private int _shake = -1;

        internal ShakeTweener(Transform transform, float duration, Vector3 strength, int vibrato)
        {
            target = transform;
            this.duration = duration;
            _transform = transform;
            _strength = strength;
            _vibrato = vibrato;
        }

        internal override void Begin()
        {
            _start = _transform.localPosition;
        }

        internal override void Apply(float progress)
        {
            if (progress >= 1f)
            {
                _transform.localPosition = _start;
                return;
            }
            // A new offset vibrato times a second, each smaller as the shake fades out.
            int shake = (int)(progress * duration * _vibrato);
            if (shake == _shake)
                return;
            _shake = shake;
            float fade = 1f - progress;
            _transform.localPosition = _start + new Vector3(
                UnityEngine.Random.Range(-1f, 1f) * _strength.x * fade,
                UnityEngine.Random.Range(-1f, 1f) * _strength.y * fade,
                UnityEngine.Random.Range(-1f, 1f) * _strength.z * fade);
        }
    }

    /// <summary>
    /// Tweens placed on one timeline; each takes its start value when the timeline reaches it.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> _items = new List<(float at, Tween tween)>();
        private float _lastStart;

        public Sequence Append(Tween tween)
        {
            return Insert(duration, tween);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(_lastStart, tween);
        }

        public Sequence Insert(float atPosition, Tween tween)
        {
            // The sequence drives the tween from now on, not the updater.
            tween.active = false;
            _items.Add((atPosition, tween));
            _lastStart = atPosition;
            duration = Math.Max(duration, atPosition + tween.Duration(true));
            return this;
        }

        internal override void Apply(float progress)
        {
            float position = progress * duration;
            foreach ((float at, Tween tween) in _items)
            {
                if (position >= at || tween.Started)
                    tween.Goto(Math.Clamp(position - at, 0f, tween.Duration(true)));
            }
        }
    }

    internal sealed class TweenCompletion : CustomYieldInstruction
    {
        private readonly Tween _tween;

        internal TweenCompletion(Tween tween)
        {
            _tween = tween;
        }

        public override bool keepWaiting
        {
            get { return _tween.active; }
        }
    }
}
