/// <summary>
/// Base serializer whose virtual methods do nothing: saving writes nothing, memory serialization
/// yields null, and both reads return default(T).
/// </summary>
public class DataSerialize
{
    public virtual void Serialize<T>(string filePath, T data)
    {
    }

    public virtual void SerializeToMemory<T>(T data, out byte[] memoryDatas)
    {
        memoryDatas = null;
    }

    public virtual T Deserialize<T>(string filePath)
    {
        return default(T);
    }

    public virtual T DeserializeFromMemory<T>(byte[] memoryDatas)
    {
        return default(T);
    }
}
