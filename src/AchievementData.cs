using System;
using System.Linq;

public class AchievementData : DataModel
{
    /// <summary>
    //成就数据下标
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    //成就数据名称
    /// </summary>
    public string[] Name { get; set; }
    /// <summary>
    //成就数据描述。
    /// </summary>
    public string[] Description { get; set; }
    /// <summary>
    //成就数据奖励金币。
    /// </summary>
    public Number Reward { get; set; }
    
    /// <summary>
    //成就数据的进行进度达到Num的时候会有奖励提示
    /// </summary>
    public int Num { get; set; }
    
    // Simple::Begin
    public AchievementData()
    {
        Index = 1;
        Reward = new Number("0");
        Num = 3;
    }

    public override T Copy<T>()
    {
        return new AchievementData { Index = this.Index, Name = this.Name, Reward = new Number(this.Reward.ToString()),  Description = this.Description, Num = this.Num } as T;
    }
    // Simple::End
}
