/// <summary>
/// 通知界面显示的面板
/// </summary>
public enum NotificationType
{
    /// <summary>
    /// Passed to NotificationViewHandler.ShowNotification together with a level argument.
    /// </summary>
    GameReceive,
    OffLineReceive,
    OffLineWatchAdReceive,
    WatchAdReceive,
    WatchAdDoubleReceive,
    UnderConstruction,
    GetNewEmployee,
    TouristReceive
}
