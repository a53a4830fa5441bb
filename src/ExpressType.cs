/// <summary>
/// 快递状态：Ready可领取，Ona等待中
/// </summary>
public enum ExpressType
{
    Ready,
    Ona
}
