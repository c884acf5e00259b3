// Stand-in for DOTween (DG.Tweening): a small tween engine with Vector3 tweens, relative values,
// loops and sequences, advanced each frame by a hidden MonoBehaviour. The ease is always OutQuad.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }
    public enum LoopType { Restart, Yoyo }

    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static DOTweenComponent component;

        /// <summary>The options are ignored; this only creates the engine's GameObject.</summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            if (component == null) component = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Init();
            active.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener(getter, setter, endValue, duration));
        }

        public static Sequence Sequence() { return Add(new Sequence()); }
    }

    /// <summary>Advances every active tween by Time.deltaTime and drops the finished ones.</summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            var list = DOTween.active;
            for (int i = 0; i < list.Count; i++)
            {
                var t = list[i];
                t.elapsed += Time.deltaTime;
                if (t.Goto(t.elapsed)) list.RemoveAt(i--);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.To(() => t.position, v => t.position = v, endValue, duration);
        }

        /// <summary>Only x changes; y and z are read at each step, so it composes with DOMoveY.</summary>
        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return DOTween.To(() => t.position, v => { var p = t.position; t.position = new Vector3(v.x, p.y, p.z); }, new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return DOTween.To(() => t.position, v => { var p = t.position; t.position = new Vector3(p.x, v.y, p.z); }, new Vector3(0, endValue, 0), duration);
        }

        /// <summary>Tweens the euler angles from transform.eulerAngles at startup.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            return DOTween.To(() => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration);
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return DOTween.To(() => t.localScale, v => { var s = t.localScale; t.localScale = new Vector3(s.x, v.y, s.z); }, new Vector3(0, endValue, 0), duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>The end value becomes start value + the given value.</summary>
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        /// <summary>loops -1 plays forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }
}
