/// <summary>
/// 庆典通知界面显示的面板
/// </summary>
public enum CeleNotificationType
{
    NotReady,
    /// <summary>
    /// BuffShopViewHandler shows this with -1 when hearts do not cover a price.
    /// </summary>
    CelebrationNeedPop,
    CelebrationReward,
    CelebrationStart,
    CelebrationUnLock,
    CelebrationGetBuff
}
