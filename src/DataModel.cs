/// <summary>
/// Base for data entries that each return a typed copy through Copy&lt;T&gt;.
/// </summary>
public abstract class DataModel
{
    public abstract T Copy<T>() where T : DataModel;
}
