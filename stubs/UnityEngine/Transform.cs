// Stand-in for UnityEngine.Transform, RectTransform and Space (Unity engine): the object tree and stored positions (world = parent world + local).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        internal static readonly List<Transform> roots = new List<Transform>();   // 场景中的根物体（含 DontDestroyOnLoad 的）
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        [SerializeField] private Vector3 m_LocalPosition;
        [SerializeField] private Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentT; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale are ignored: under a parent at
            // (10,0,0), however rotated or scaled, local (1,0,0) still reads (11,0,0).
            get { return parentT == null ? m_LocalPosition : parentT.position + m_LocalPosition; }
            set { m_LocalPosition = parentT == null ? value : value - parentT.position; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? m_LocalRotation : parentT.rotation * m_LocalRotation; }
            set { m_LocalRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public void Rotate(Vector3 eulers)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.World ? translation : rotation * translation);
        }

        // 世界位置不变
        public void SetParent(Transform p)
        {
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            Siblings().Remove(this);
            parentT = p;
            if (p == null)
                go.asset = false;
            Siblings().Add(this);
            position = world;
            Lifecycle.ActiveChanged(go, was);
        }

        private List<Transform> Siblings()
        {
            return parentT != null ? parentT.children : gameObject.asset ? new List<Transform>() : roots;
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = Siblings();
            list.Remove(this);
            list.Insert(index < 0 ? 0 : index > list.Count ? list.Count : index, this);
        }

        // 没有的子物体当场造出（以路径各段命名）；场景根物体（如 Canvas）的内容是写好的，缺了就与 Unity 相同返回 null
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/', System.StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = t.children.Find(c => c.name == part && !c.destroyed);
                if (next == null && t.parentT == null && !t.gameObject.asset)
                    return null;
                t = next != null ? next : GameObject.MakeChild(t, part).transform;
            }
            return t;
        }

        // 下标超出时造出到该下标为止的子物体，命名为 <父名>_<k>
        public Transform GetChild(int index)
        {
            // Unity throws past the last child; with two children, GetChild(3) here first makes
            // <name>_2 and <name>_3.
            while (children.Count <= index)
                GameObject.MakeChild(this, name + "_" + children.Count);
            return children[index];
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// These are stored apart, unlike Unity, where setting sizeDelta also shifts offsetMin and
        /// offsetMax.
        /// </summary>
        [SerializeField] private Vector2 m_OffsetMin;
        [SerializeField] private Vector2 m_OffsetMax;
        [SerializeField] private Vector2 m_SizeDelta;

        public Vector2 offsetMin
        {
            get { return m_OffsetMin; }
            set { m_OffsetMin = value; }
        }

        public Vector2 offsetMax
        {
            get { return m_OffsetMax; }
            set { m_OffsetMax = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }
    }
}
