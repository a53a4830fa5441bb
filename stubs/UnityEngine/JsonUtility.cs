// Stand-in for UnityEngine.JsonUtility (Unity engine): JSON through Newtonsoft.Json.
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            // Newtonsoft also writes public properties and skips private [SerializeField] fields;
            // Unity's JsonUtility writes serializable fields only.
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None);
        }
    }
}
