/*
 * Pairs an index with one ranking name; a new instance starts at 1 and "111".
 */
using System;
using System.Linq;

public class PvpNameData : DataModel
{
    /// <summary>
    //排名名字下标
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    //排名名字
    /// </summary>
    public string Name { get; set; }

    // Simple::Begin
    public PvpNameData()
    {
        Index = 1;
        Name = "111";
    }

    public override T Copy<T>()
    {
        // Both fields are an int and an immutable string, so the copy is fully separate.
        return new PvpNameData { Index = this.Index, Name = this.Name } as T;
    }
    // Simple::End
}
