// Stand-in for UnityEngine.Resources (Unity engine): TextAssets and prefabs from src/Resources, blank placeholders for missing art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // 同一资源每次返回同一个对象；找不到的图片、声音、材质等返回以路径末段命名的空占位
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            string file = null;
            if (type == typeof(Object) || type == typeof(GameObject))
                file = FindFile(path, true);
            if (file != null)
                type = typeof(GameObject);
            else if (type == typeof(Object) || type == typeof(TextAsset))
            {
                file = FindFile(path, false);
                if (file == null)
                    return null;
                // With type Object, any non-prefab file loads as a TextAsset; Unity would return
                // the asset as its imported type, such as a texture.
                type = typeof(TextAsset);
            }
            string key = (file ?? path) + "|" + type.FullName;
            Object asset;
            if (!cache.TryGetValue(key, out asset))
                cache[key] = asset = Create(path, file, type);
            return asset;
        }

        private static Object Create(string path, string file, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(TextAsset))
                return new TextAsset(File.ReadAllText(file)) { name = name };
            if (type == typeof(GameObject) && file != null)
                return Prefab.Load(file);
            // A missing prefab gives a blank GameObject, and any other missing non-text type gives
            // a blank instance below; Unity returns null for any asset it cannot find.
            if (type == typeof(GameObject))
            {
                Debug.LogWarning("Resources.Load: no prefab " + path + ", using a blank one");
                return GameObject.NewAsset(name);
            }
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = name;
            return placeholder;
        }

        // 路径各段不区分大小写（与 Unity 相同，大小写完全相同的优先）；prefab 只找 .prefab，否则找 .prefab 以外的任意扩展名
        private static string FindFile(string path, bool prefab)
        {
            return FindFile(Path.Combine(AppContext.BaseDirectory, "Resources"), path.Split('/'), 0, prefab);
        }

        private static string FindFile(string dir, string[] parts, int i, bool prefab)
        {
            bool last = i == parts.Length - 1;
            string[] all = !Directory.Exists(dir) ? new string[0] : last ? Directory.GetFiles(dir) : Directory.GetDirectories(dir);
            foreach (StringComparison how in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                foreach (string f in all)
                {
                    if (!string.Equals(last ? Path.GetFileNameWithoutExtension(f) : Path.GetFileName(f), parts[i], how)
                        || (last && (Path.GetExtension(f) == ".prefab") != prefab))
                        continue;
                    string file = last ? f : FindFile(f, parts, i + 1, prefab);
                    if (file != null)
                        return file;
                }
            }
            return null;
        }
    }
}
