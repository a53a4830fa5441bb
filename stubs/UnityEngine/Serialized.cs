// Stand-in for Unity's serializer (Unity engine internals): which fields are serialized, copying them on Instantiate, and filling empty references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialized
    {
        private static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();

        // public 或 [SerializeField]，非 static、非 [NonSerialized]、非 readonly、非委托；到 MonoBehaviour/Behaviour/Component 为止
        internal static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (fields.TryGetValue(type, out list))
                return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        list.Add(f);
            fields[type] = list;
            return list;
        }

        // 替身自己的类型（UnityEngine.*）
        internal static bool IsEngine(Type t)
        {
            return t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
        }

        internal static bool IsSceneRef(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        }

        // 资源类引用（Sprite、AudioClip、AnimationClip、Material…）
        internal static bool IsAsset(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && !IsSceneRef(t) && !t.IsAbstract
                && !typeof(ScriptableObject).IsAssignableFrom(t);
        }

        // 数组或 List<> 的元素类型
        internal static Type Element(Type t)
        {
            if (t.IsArray)
                return t.GetElementType();
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        internal static object Collection(Type t, Type element, IList items)
        {
            IList list = t.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < items.Count; i++)
            {
                if (t.IsArray)
                    list[i] = items[i];
                else
                    list.Add(items[i]);
            }
            return list;
        }

        // 造一个引用：场景引用是 owner 下名为 name 的子物体（带该组件），资源是同名的空占位
        internal static object Make(Component owner, string name, Type t)
        {
            if (IsAsset(t))
            {
                Object a = (Object)Activator.CreateInstance(t, true);
                a.name = name;
                return a;
            }
            // 游戏脚本类型不造：用本物体或父物体上已有的（如 HandlerCreator.ViewComponent 指向同物体的界面），没有就留空
            if (t != typeof(GameObject) && !IsEngine(t))
            {
                for (Transform p = owner.transform; p != null; p = p.parent)
                    if (p.gameObject.GetComponent(t, false) is Component found)
                        return found;
                return null;
            }
            GameObject go = GameObject.MakeChild(owner.transform, name);
            if (t == typeof(GameObject))
                return go;
            if (typeof(Transform).IsAssignableFrom(t))
                return go.transform;
            if (t.IsAbstract)
                return null;
            if (t == typeof(UI.Button))
                go.AddComponent(typeof(UI.Image));
            return go.AddComponent(t);
        }

        // 游戏脚本里为 null 的序列化引用字段补上；数组/列表为 null 时给空的，已有的补 null 元素
        internal static void Fill(Component c)
        {
            if (c.filled)
                return;
            c.filled = true;
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (IsEngine(f.DeclaringType))
                    continue;
                Type t = f.FieldType, e = Element(t);
                object v = f.GetValue(c);
                // Unity leaves an unassigned reference empty, but here Fill fills it in. An engine
                // scene reference gets a new child named after the field, and an asset gets a
                // named empty object. Element 2 of a list field named icons is named icons_2.
                if (IsSceneRef(t) || IsAsset(t))
                {
                    if (v == null)
                        f.SetValue(c, Make(c, f.Name, t));
                }
                else if (e != null && (IsSceneRef(e) || IsAsset(e)))
                {
                    if (v == null)
                        f.SetValue(c, Collection(t, e, new object[0]));
                    else
                    {
                        IList list = (IList)v;
                        for (int i = 0; i < list.Count; i++)
                            if (list[i] == null)
                                list[i] = Make(c, f.Name + "_" + i, e);
                    }
                }
            }
        }

        // Instantiate：复制整棵树、每个组件及其序列化字段，指向源树内部的引用改指克隆
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> added = new List<Component>();
            GameObject root = CloneTree(source, parent, map, added);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component from))
                    continue;
                Component to = (Component)pair.Value;
                foreach (FieldInfo f in Fields(from.GetType()))
                {
                    object v;
                    // Unity copies the fields of a plain serializable class by value, but here
                    // Copy returns false for them and the clone keeps what its own constructor
                    // made. A list of such items is rebuilt with the same item objects, so a
                    // cloned Dropdown's options share each OptionData with the original.
                    if (Copy(f.GetValue(from), map, out v))
                        f.SetValue(to, v);
                }
                to.filled = from.filled;
                if (from is Behaviour b)
                    ((Behaviour)to).m_Enabled = b.m_Enabled;
            }
            Lifecycle.Entered(root, added);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> added)
        {
            GameObject go = new GameObject(source.name, parent) { made = source.made, activeSelfFlag = source.activeSelfFlag };
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy = go.AddComponent(c.GetType(), false);
                map[c] = copy;
                if (!(copy is Transform))
                    added.Add(copy);
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, go.transform, map, added);
            return go;
        }

        // 值类型、字符串原样；Object 引用按 map 改指；数组/列表逐个元素复制；其他引用类型不复制（保留构造时的值）
        private static bool Copy(object v, Dictionary<Object, Object> map, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType)
                return true;
            if (v is Object o)
            {
                Object m;
                if (map.TryGetValue(o, out m))
                    result = m;
                return true;
            }
            Type e = Element(v.GetType());
            if (e == null)
                return false;
            IList items = (IList)v;
            object[] copies = new object[items.Count];
            for (int i = 0; i < copies.Length; i++)
                if (!Copy(items[i], map, out copies[i]))
                    copies[i] = items[i];
            result = Collection(v.GetType(), e, copies);
            return true;
        }
    }
}
