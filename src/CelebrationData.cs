/*
 * Holds one celebration entry: an index, a name array, a Time of 600 by default, gold and heart
 * reward multipliers and a price, with each Number starting from "0".
 */
using System;
using System.Linq;

public class CelebrationData : DataModel
{
    /// <summary>
    //节日数据下标
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    //节日数据名称
    /// </summary>
    public string[] Name { get; set; }
    /// <summary>
    //节日数据存活时间。
    /// </summary>
    public float Time { get; set; }

    /// <summary>
    //节日数据奖励金币倍数。
    /// </summary>
    public Number GoldReward { get; set; }
    /// <summary>
    //节日数据奖励钻石倍数。
    /// </summary>
    public Number HeartReward { get; set; }
    /// <summary>
    //节日数据的价格。
    /// </summary>
    public Number Price { get; set; }

    // Simple::Begin
    public CelebrationData()
    {
        Index = 1;
        Time = 600;
        GoldReward = new Number("0");
        HeartReward = new Number("0");
        Price = new Number("0");
    }

    public override T Copy<T>()
    {
        // Copy rebuilds each Number from its string form and shares the Name array with the
        // source.
        return new CelebrationData { Index = this.Index, Name = this.Name, Time = this.Time, GoldReward = new Number(this.GoldReward.ToString()), HeartReward = new Number(this.HeartReward.ToString()), Price = new Number(Price.ToString()) } as T;
    }
    // Simple::End
}
