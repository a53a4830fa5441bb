/*
 * Static helpers for save files that delegate to one shared DataSerialize instance.
 */
using System;
using System.IO;

/// <summary>
/// 存档读写，交给BinarySerialize（Newtonsoft JSON）
/// </summary>
public static class IOHelper
{
    static DataSerialize serializer = new BinarySerialize();

    public static void CreateDirectory(string path)
    {
        Directory.CreateDirectory(path);
    }

    public static void SetData(string fileName, object data)
    {
        serializer.Serialize(fileName, data);
    }

    /// <summary>
    /// 文件不存在时返回null
    /// </summary>
    public static object GetData(string fileName, Type type)
    {
        // Calls the generic Deserialize<T> through reflection so that a runtime Type can choose T,
        // and returns the result boxed as object.
        return typeof(DataSerialize).GetMethod("Deserialize").MakeGenericMethod(type).Invoke(serializer, new object[] { fileName });
    }
}
