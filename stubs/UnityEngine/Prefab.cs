// Stand-in for Unity prefab assets (Unity engine internals): reads src/Resources/<path>.prefab (JSON: name, active, components with fields, children).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    internal static class Prefab
    {
        // 资源放在场景之外：不收消息、找不到；Instantiate 才克隆进场景
        internal static GameObject Load(string file)
        {
            List<KeyValuePair<Component, JObject>> values = new List<KeyValuePair<Component, JObject>>();
            // Prefabs are read from this JSON layout; Unity's own prefab assets are serialized
            // YAML, so real prefab files don't load here.
            GameObject root = Node(JObject.Parse(File.ReadAllText(file)), null, values);
            foreach (KeyValuePair<Component, JObject> pair in values)
                foreach (JProperty p in pair.Value.Properties())
                    Set(pair.Key, p.Name, p.Value, root);
            FillAll(root.transform);
            return root;
        }

        private static GameObject Node(JObject j, Transform parent, List<KeyValuePair<Component, JObject>> values)
        {
            string name = (string)j["name"] ?? "GameObject";
            GameObject go = parent == null ? GameObject.NewAsset(name) : GameObject.MakeChild(parent, name);
            go.activeSelfFlag = (bool?)j["active"] ?? true;
            foreach (JObject c in (j["components"] as JArray) ?? new JArray())
            {
                Type t = typeof(Prefab).Assembly.GetType((string)c["type"]);
                if (t == null)
                {
                    Debug.LogError("Prefab " + name + ": unknown component type " + c["type"]);
                    continue;
                }
                Component comp = go.AddComponent(t, false);
                if (c["fields"] is JObject f)
                    values.Add(new KeyValuePair<Component, JObject>(comp, f));
            }
            // 预制体列出的组件按列出的顺序；[RequireComponent] 要而没列的补在后面
            foreach (Component comp in go.components.ToArray())
                foreach (RequireComponent r in comp.GetType().GetCustomAttributes(typeof(RequireComponent), true))
                    if (go.GetComponent(r.m_Type0, false) == null)
                        go.AddComponent(r.m_Type0, false);
            foreach (JObject child in (j["children"] as JArray) ?? new JArray())
                Node(child, go.transform, values);
            return go;
        }

        private static void Set(Component c, string name, JToken value, GameObject root)
        {
            FieldInfo f = Serialized.Fields(c.GetType()).Find(x => x.Name == name);
            if (f == null)
            {
                Debug.LogError("Prefab " + root.name + ": " + c.GetType().Name + " has no serialized field " + name);
                return;
            }
            Type t = f.FieldType, e = Serialized.Element(t);
            if (e != null && (Serialized.IsSceneRef(e) || Serialized.IsAsset(e)))
            {
                // 路径数组，或整数 N = 替身造 N 个
                List<object> items = new List<object>();
                // An integer count makes that many blank objects through Serialized.Make; a Unity
                // prefab has no such form and stores each reference.
                if (value.Type == JTokenType.Integer)
                    for (int i = 0; i < (int)value; i++)
                        items.Add(Serialized.Make(c, name + "_" + i, e));
                else
                    foreach (JToken item in value)
                        items.Add(Ref(e, item, root));
                f.SetValue(c, Serialized.Collection(t, e, items));
            }
            else if (Serialized.IsSceneRef(t) || Serialized.IsAsset(t))
                f.SetValue(c, Ref(t, value, root));
            else
                f.SetValue(c, value.ToObject(t));
        }

        // 场景引用：相对预制体根的路径（"" = 根）；资源引用：Resources 路径
        private static object Ref(Type t, JToken value, GameObject root)
        {
            if (value.Type == JTokenType.Null)
                return null;
            string path = (string)value;
            if (!Serialized.IsSceneRef(t))
                return Resources.Load(path, t);
            GameObject go = path.Length == 0 ? root : root.transform.Find(path).gameObject;
            if (t == typeof(GameObject))
                return go;
            return typeof(Transform).IsAssignableFrom(t) ? go.transform : go.GetComponent(t);
        }

        private static void FillAll(Transform t)
        {
            foreach (Component c in t.gameObject.components.ToArray())
                Serialized.Fill(c);
            foreach (Transform child in t.children.ToArray())
                FillAll(child);
        }
    }
}
