/// <summary>
/// 广告平台，名字与Data/Ads的Type列一致
/// </summary>
public enum PlatformType
{
    ANDROID,
    IOS
}
