/// <summary>
/// 庆典状态：0-3为正在举办的庆典（值即庆典索引），4可举办，5冷却中（UIMapView.InitCelebration按数值判断）
/// </summary>
public enum CelebrationType
{
    Ona = 0,
    Onb = 1,
    Onc = 2,
    Ond = 3,
    /// <summary>
    /// Adding a member before Ready would shift the celebration-index range.
    /// </summary>
    Ready = 4,
    Colding = 5
}
