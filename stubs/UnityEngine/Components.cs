// Stand-in for UnityEngine.Camera, Canvas, CanvasGroup, Animator, AudioSource and Collider2D (Unity engine): nothing is drawn or heard; state is kept; 2D triggers send their enter message.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Any Camera that FindObjectOfType returns is taken, whatever its tag; Unity's Camera.main
        /// returns only an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }
    }

    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }
    }

    // 没有动画：参数无处可用
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }
    }

    // 没有声音设备：记录放的是哪个片段、是否在放
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// isPlaying stays true until Pause, even with no clip or after the clip's length has
        /// passed; in Unity it stays false with no clip and turns false when a non-looping clip
        /// ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    // 方框碰撞体：只有触发器的进入消息
    public class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Size = new Vector2(1, 1);

        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // 每帧一次：两个碰撞体（至少一个是触发器）开始重叠时，两边的物体都收到 OnTriggerEnter2D
        internal static void CheckTriggers()
        {
            Collider2D[] all = Array.FindAll(FindObjectsOfType<Collider2D>(), c => c.enabled && c.gameObject.activeInHierarchy);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!(a.m_IsTrigger || b.m_IsTrigger) || !a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                    {
                        a.Enter(b);
                        b.Enter(a);
                    }
                }
            touching = now;
        }

        private bool Overlaps(Collider2D other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Mathf.Abs(d.x) * 2 <= m_Size.x + other.m_Size.x && Mathf.Abs(d.y) * 2 <= m_Size.y + other.m_Size.y;
        }

        private void Enter(Collider2D other)
        {
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
                if (mb.enabled && !mb.destroyed)
                    Lifecycle.Send(mb, "OnTriggerEnter2D", other);
        }
    }
}
