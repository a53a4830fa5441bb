/*
 * Turns a tap on the visitor into a TouristReceive notification. It then moves the visitor far to
 * the side, to x 17000.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TouristViewHandler : UIHandler
{
    public UITouristView View;
    public TouristViewHandler(UIBase component) : base(component)
    {
        View = (UITouristView)component;
        View.OnClickTourist = OnClickTourist;
    }
    void OnClickTourist()
    {
        AudioController._instance.PlayMusic(5);
        MonoSingleton<UIManager>.Instance.GetHandler<NotificationViewHandler>().ShowNotification(NotificationType.TouristReceive, -1);
        View.go_Tourist.transform.localPosition = new Vector3(17000, -600, 0);
    }
}
