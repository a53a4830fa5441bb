/*
 * Holds one buff entry: an index, a description array and a Number price that starts from "0".
 */
using System;
using System.Linq;

public class BuffData : DataModel
{
    /// <summary>
    //BUFF数据下标
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    //BUFF数据描述。
    /// </summary>
    public string[] Description { get; set; }
    /// <summary>
    //BUFF数据价格。
    /// </summary>
    public Number Price { get; set; }
    
    // Simple::Begin
    public BuffData()
    {
        Index = 1;
        Price = new Number("0");
    }

    public override T Copy<T>()
    {
        // Copy builds a new Number from Price's string form and shares the Description array with
        // the source.
        return new BuffData { Index = this.Index, Price = new Number(this.Price.ToString()), Description = this.Description } as T;
    }
    // Simple::End
}
