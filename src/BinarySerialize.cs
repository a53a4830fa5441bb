/*
 * Stores objects as UTF-8 JSON text with Newtonsoft.Json, either in a file or in a byte array, and
 * reads them back. Both forms carry the same bytes, so data written by one can be read by the
 * other.
 */
using System.IO;
using System.Text;
using Newtonsoft.Json;

public class BinarySerialize : DataSerialize
{
    public override void Serialize<T>(string filePath, T data)
    {
        // FileMode.Create truncates an existing file, so each call fully replaces the previous
        // contents.
        using (FileStream output = new FileStream(filePath, FileMode.Create))
        {
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data));
            output.Write(bytes, 0, bytes.Length);
        }
    }

    public override void SerializeToMemory<T>(T data, out byte[] memoryDatas)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data));
            ms.Write(bytes, 0, bytes.Length);
            // The result is exactly the UTF-8 bytes of the JSON string.
            memoryDatas = ms.ToArray();
        }
    }

    public override T Deserialize<T>(string filePath)
    {
        // A missing file returns default(T), which is null for classes, instead of throwing.
        if (!File.Exists(filePath)) return default(T);
        using (FileStream input = new FileStream(filePath, FileMode.Open))
        using (StreamReader reader = new StreamReader(input, Encoding.UTF8))
        {
            // A JSON null deserializes to null and falls through to default(T).
            T data = JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
            if (data != null)
            {
                return data;
            }
            else
            {
                return default(T);
            }
        }
    }

    public override T DeserializeFromMemory<T>(byte[] memoryDatas)
    {
        using (MemoryStream ms = new MemoryStream(memoryDatas))
        using (StreamReader reader = new StreamReader(ms, Encoding.UTF8))
        {
            T data = JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
            if (data != null)
            {
                return data;
            }
            else
            {
                return default(T);
            }
        }
    }
}
