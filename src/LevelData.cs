public class LevelData : DataModel
{
    /// <summary>
    //索引	
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    //经验
    /// </summary>
    public int Exp { get; set; }

    /// <summary>
    //增幅	玩家初始升级要一百经验,每升一级 下一级的X=	上一级要30x	升级/X(100,130,169.....)
    /// </summary>
    public int Increase { get; set; }

    // Simple::Begin
    public override T Copy<T>()
    {
        return MemberwiseClone() as T;
    }
    // Simple::End
}
