/// <summary>
/// NotifyManager的消息回调
/// </summary>
public delegate void Notification(object obj);
