/// <summary>
/// 加速广告状态：Ready可看，Ona加速中
/// </summary>
public enum AdType
{
    Ready,
    Ona
}
