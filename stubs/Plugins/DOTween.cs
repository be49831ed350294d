// Stand-in for DOTween (Demigiant, namespace DG.Tweening): real tweens over frames, advanced in scaled
// time by a "[DOTween]" object (DontDestroyOnLoad). Only the members the game's scripts call.
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // "[DOTween]" 物体上的组件: 每帧按 Time.deltaTime (缩放时间) 推进所有运行中的 tween
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween t in DOTween.tweens.ToArray())
                t.Step(Time.deltaTime);
        }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        // 没有对象池, 也不写日志: 只建好 "[DOTween]" 物体 (新建时, 旧物体上的 tween 一并作废)
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            if (component == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                component = go.AddComponent<DOTweenComponent>();
            }
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return To(null, getter, setter, endValue, duration);
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // 起始值在第一次更新时取得; SetRelative 时终点 = 起点 + endValue
        internal static Tweener To(Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Tweener t = new Tweener();
            Vector3 from = Vector3.zero, to = endValue;
            t.begin = () => { from = getter(); to = t.isRelative ? from + endValue : endValue; };
            t.apply = f => setter(Vector3.LerpUnclamped(from, to, f));
            t.target = target;
            t.duration = duration;
            return Add(t);
        }

        internal static Tweener To(Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            Tweener t = new Tweener();
            float from = 0, to = endValue;
            t.begin = () => { from = getter(); to = t.isRelative ? from + endValue : endValue; };
            t.apply = f => setter(Mathf.LerpUnclamped(from, to, f));
            t.target = target;
            t.duration = duration;
            return Add(t);
        }

        static T Add<T>(T t) where T : Tween
        {
            Init();
            tweens.Add(t);
            return t;
        }
    }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;              // -1: 无限
        internal LoopType loopType;
        internal bool isRelative, begun;
        internal float elapsed, position = -1;
        internal TweenCallback onComplete;
        internal Object target;

        internal abstract void Begin();          // 第一次更新时调用
        internal abstract void Apply(float p);   // p: 一次循环内的时间 0..duration

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        // 跳到总时间 pos (含循环); Yoyo 的奇数圈倒着走
        internal void Goto(float pos)
        {
            if (!begun) { begun = true; Begin(); }
            if (pos == position) return;
            position = pos;
            int loop = duration > 0 ? (int)(pos / duration) : 0;
            float p = pos - loop * duration;
            if (loops >= 0 && loop >= loops) { loop = loops - 1; p = duration; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = duration - p;
            Apply(p);
        }

        // 顶层 tween 每帧前进 dt; 全部循环结束时移除并调用一次 OnComplete
        internal void Step(float dt)
        {
            // safe mode: 目标物体已销毁的 tween 被杀掉
            if ((object)target != null && target == null) { DOTween.tweens.Remove(this); return; }
            elapsed += dt;
            if (elapsed < FullDuration) { Goto(elapsed); return; }
            Goto(FullDuration);
            DOTween.tweens.Remove(this);
            if (onComplete != null) onComplete();
        }
    }

    public class Tweener : Tween
    {
        internal System.Action begin;
        internal System.Action<float> apply;

        internal override void Begin() { begin(); }

        internal override void Apply(float p) { apply(duration > 0 ? p / duration : 1); }
    }

    public sealed class Sequence : Tween
    {
        readonly List<float> starts = new List<float>();
        readonly List<Tween> items = new List<Tween>();
        internal float lastInsert;

        internal override void Begin() { }

        // 子 tween 在序列时间到达它的起点时才开始 (取起始值)
        internal override void Apply(float p)
        {
            for (int i = 0; i < items.Count; i++)
                if (items[i].begun || p >= starts[i])
                    items[i].Goto(Mathf.Clamp(p - starts[i], 0, items[i].FullDuration));
        }

        internal Sequence Add(float at, Tween t)
        {
            DOTween.tweens.Remove(t);
            if (t.loops < 0) t.loops = 1;   // 序列里不允许无限循环
            starts.Add(at);
            items.Add(t);
            lastInsert = at;
            duration = Mathf.Max(duration, at + t.FullDuration);
            return this;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) { return s.Add(s.duration, t); }

        public static Sequence Join(this Sequence s, Tween t) { return s.Add(s.lastInsert, t); }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { return s.Add(atPosition, t); }
    }

    public static class TweenExtensions
    {
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return includeLoops ? t.FullDuration : t.duration;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.position, x => target.position = x, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.position.x, x => { Vector3 v = target.position; v.x = x; target.position = v; }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.position.y, x => { Vector3 v = target.position; v.y = x; target.position = v; }, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.eulerAngles, x => target.eulerAngles = x, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale.y, x => { Vector3 v = target.localScale; v.y = x; target.localScale = v; }, endValue, duration);
        }
    }
}
