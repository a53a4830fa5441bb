// Stand-in for UnityEngine.GameObject (Unity engine): named object with a Transform, components and an active flag.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool asset;        // 预制体资源的根：不在场景中，不收消息
        internal bool made;         // 替身造的物体：GetComponent 缺 UnityEngine 组件时补上
        internal bool dontDestroy;
        private readonly Transform m_Transform;

        public GameObject(string name) : this(name, null)
        {
        }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            // Every object gets a RectTransform here; Unity gives a GameObject created with new a
            // plain Transform.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            components.Add(m_Transform);
            m_Transform.parentT = parent;
            (parent != null ? parent.children : Transform.roots).Add(m_Transform);
        }

        internal static GameObject MakeChild(Transform parent, string name)
        {
            return new GameObject(name, parent) { made = true };
        }

        internal static GameObject NewAsset(string name)
        {
            GameObject go = new GameObject(name);
            Transform.roots.Remove(go.transform);
            go.asset = go.made = true;
            return go;
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = m_Transform.parentT;
                return activeSelfFlag && !destroyed && (p == null ? !asset : p.gameObject.activeInHierarchy);
            }
        }

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
                return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Lifecycle.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = AddComponent(componentType, true);
            Lifecycle.Added(c);
            return c;
        }

        // 不发消息；requires 时先补上 [RequireComponent] 要的组件（它们自己会收消息）
        internal Component AddComponent(Type t, bool requires)
        {
            if (typeof(Transform).IsAssignableFrom(t))
                return m_Transform;
            if (requires)
                foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                    if (GetComponent(r.m_Type0, false) == null)
                        AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(t, true);
            c.m_GameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            // In Unity, GetComponent never adds a component and returns null when none of that
            // type is on the object.
            return GetComponent(type, made);
        }

        internal Component GetComponent(Type type, bool add)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            // 替身造的物体：缺少的 UnityEngine 组件当场补上
            if (add && Serialized.IsEngine(type) && !type.IsAbstract
                && typeof(Component).IsAssignableFrom(type))
                return AddComponent(type);
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    list.Add(t);
            return list.ToArray();
        }

        // 深度优先，只找激活的物体；替身造的物体找不到时在自身补上
        public T GetComponentInChildren<T>()
        {
            object found = FindInChildren(typeof(T));
            return (T)(found ?? (made ? GetComponent(typeof(T)) : null));
        }

        private Component FindInChildren(Type type)
        {
            if (!activeInHierarchy)
                return null;
            Component c = GetComponent(type, false);
            for (int i = 0; c == null && i < m_Transform.children.Count; i++)
                c = m_Transform.children[i].gameObject.FindInChildren(type);
            return c;
        }

        // 名字或路径（"A/B" 可从任意层开始，"/A/B" 从根开始），只找激活的，从不创建
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (Transform root in Transform.roots)
            {
                GameObject found = Search(root, parts, name.StartsWith("/"));
                if (found != null)
                    return found;
            }
            return null;
        }

        private static GameObject Search(Transform t, string[] parts, bool rooted)
        {
            if (!t.gameObject.activeSelf)
                return null;
            Transform p = t;
            int i = parts.Length - 1;
            while (i >= 0 && p != null && p.name == parts[i])
            {
                p = p.parentT;
                i--;
            }
            if (i < 0 && (!rooted || p == null))
                return t.gameObject;
            foreach (Transform child in t.children)
            {
                GameObject found = Search(child, parts, rooted);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        // 调用物体上每个 MonoBehaviour 的同名方法；字符串参数按方法的参数类型转换
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour ? Lifecycle.FindMessage(c.GetType(), methodName, 1) : null;
                if (m == null)
                    continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object arg = value;
                try
                {
                    Type pt = ps.Length == 1 ? ps[0].ParameterType : null;
                    // Unity calls a receiver only when the value fits its parameter type as is;
                    // turning a mismatched value into that type, such as the text "3" into an int
                    // or a name into an enum value, happens only here.
                    if (pt != null && arg != null && !pt.IsInstanceOfType(arg))
                        arg = pt.IsEnum ? Enum.Parse(pt, arg.ToString()) : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    Lifecycle.LogException(e);
                    continue;
                }
                Lifecycle.Call(c, m, ps.Length == 0 ? null : new[] { arg });
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
