/*
 * Holds one exchange entry: an index, starting at 1, and the Number price it needs, starting from
 * "0".
 */
using System;
using System.Linq;

public class HeartToCoinChangeData : DataModel
{
    /// <summary>
    //兑换数据下标
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    //兑换所需数据价格。
    /// </summary>
    public Number Price { get; set; }

    // Simple::Begin
    public HeartToCoinChangeData()
    {
        Index = 1;
        Price = new Number("0");
    }

    public override T Copy<T>()
    {
        // Copy rebuilds Price from its string form.
        return new HeartToCoinChangeData { Index = this.Index, Price = new Number(this.Price.ToString()) } as T;
    }
    // Simple::End
}
