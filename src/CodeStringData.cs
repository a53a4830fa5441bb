/*
 * Maps an index to an array of strings, one entry for each language.
 */
using System;
using System.Linq;

public class CodeStringData : DataModel
{
    /// <summary>
    //文字索引
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    //文字对应语言文件
    /// </summary>
    public string[] CodeString { get; set; }

    // Simple::Begin
    public CodeStringData()
    {
        Index = 0;
    }

    public override T Copy<T>()
    {
        // Copy shares the CodeString array with the source.
        return new CodeStringData { Index = this.Index, CodeString = this.CodeString } as T;
    }
    // Simple::End
}
