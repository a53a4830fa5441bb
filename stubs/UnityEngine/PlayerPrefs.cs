// Stand-in for UnityEngine.PlayerPrefs (Unity engine): PlayerPrefs.json in Application.persistentDataPath, written on Save() and at quit.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> data;
        private static string loadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        // 数据文件夹换了（测试各用各的）就重新读
        private static Dictionary<string, object> Data
        {
            get
            {
                string path = FilePath;
                if (data == null || path != loadedFrom)
                {
                    loadedFrom = path;
                    data = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path)) : null;
                    data = data ?? new Dictionary<string, object>();
                }
                return data;
            }
        }

        // 类型不符时与 Unity 一样返回默认值
        public static int GetInt(string key)
        {
            object v;
            return Data.TryGetValue(key, out v) && (v is long || v is int) ? System.Convert.ToInt32(v) : 0;
        }

        public static float GetFloat(string key)
        {
            object v;
            return Data.TryGetValue(key, out v) && (v is double || v is float) ? System.Convert.ToSingle(v) : 0f;
        }

        public static string GetString(string key)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            Data[key] = (long)value;
        }

        public static void SetFloat(string key, float value)
        {
            Data[key] = (double)value;
        }

        public static void SetString(string key, string value)
        {
            Data[key] = value ?? string.Empty;
        }

        public static void Save()
        {
            // Writes the whole store as indented JSON to one file; Unity keeps PlayerPrefs in
            // platform storage, such as the registry on Windows.
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }
    }
}
