// Stand-in for DG.Tweening.ShortcutExtensions (DOTween): Transform tweens and DOKill/DOPlayForward by target.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return a + (b - a) * k; }

        // Normalised lerp along the shorter way (what RotateMode.Fast amounts to).
        static Quaternion Nlerp(Quaternion a, Quaternion b, float k)
        {
            float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            float x = a.x + (s * b.x - a.x) * k, y = a.y + (s * b.y - a.y) * k, z = a.z + (s * b.z - a.z) * k, w = a.w + (s * b.w - a.w) * k;
            float n = (float)System.Math.Sqrt(x * x + y * y + z * z + w * w);
            return n > 0 ? new Quaternion(x / n, y / n, z / n, w / n) : b;
        }

        /// <summary>
        /// This move and the other moves here ignore snapping; DOTween rounds the tweened values to
        /// whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3>(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3>(target, () => target.localPosition,
                v => { Vector3 p = target.localPosition; p.x = v.x; target.localPosition = p; }, new Vector3(endValue, 0, 0), duration, Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3>(target, () => target.localPosition,
                v => { Vector3 p = target.localPosition; p.y = v.y; target.localPosition = p; }, new Vector3(0, endValue, 0), duration, Lerp);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3>(target, () => target.position, v => target.position = v, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new TweenerCore<Quaternion>(target, () => target.rotation, v => target.rotation = v, Quaternion.Euler(endValue), duration, Nlerp);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new TweenerCore<Quaternion>(target, () => target.localRotation, v => target.localRotation = v, Quaternion.Euler(endValue), duration, Nlerp);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return Tween.KillAll(target, complete);
        }

        // Tweens play as soon as they are made, so there is nothing paused to start.
        public static int DOPlayForward(this Component target)
        {
            return Tween.CountOf(target);
        }
    }
}
