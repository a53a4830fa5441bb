/// <summary>
/// Holds one employee entry: level, hiring price, reward, body and head sprite names and a name
/// array. A new instance starts at level 2 with a price of 50000, a reward of "0" and the
/// character02 sprites. Copy derives new Price and Reward values through Number addition and shares
/// the Name array with the source.
/// </summary>
public class EmployeeData : DataModel
{
    /// <summary>
    //员工数据各等级价格倍数	
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    //员工数据聘用价格。
    /// </summary>
    public Number Price { get; set; }

    /// <summary>
    //员工数据奖励金币。
    /// </summary>
    public Number Reward { get; set; }

    public string sprite_body { get; set; }
    public string sprite_head { get; set; }

    /// <summary>
    //员工数据名称
    /// </summary>
    public string[] Name { get; set; }

    // Simple::Begin
    public EmployeeData()
    {
        Level = 2;
        Price = new Number("50000");
        Reward = new Number("0");

        sprite_body = "character02_body";
        sprite_head = "character02";
    }

    public override T Copy<T>()
    {
        // + Zero 得到数字的新副本（ToString 是显示用的 "50K"，不能再解析）
        return new EmployeeData { Level = this.Level, Price = this.Price + Number.Zero, Reward = this.Reward + Number.Zero, sprite_body = this.sprite_body, sprite_head = this.sprite_head, Name = this.Name } as T;
    }
    // Simple::End
}
