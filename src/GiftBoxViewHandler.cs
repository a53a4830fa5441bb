/*
 * Holds the cat level and the notification type for the gift box. SetWhatsInBox stores the level.
 * ShowGiftBoxView stores the type, shows the view, and disables the back button while the view's
 * EnableClose coroutine runs. Closing forwards both values to NotificationViewHandler.
 */
using UnityEngine.UI;

/// <summary>
/// 新猫咪礼盒：合成出新的最高等级猫咪时弹出，2秒后可关闭，关闭后通知界面显示这只猫
/// </summary>
public class GiftBoxViewHandler : UIHandler
{
    public UI_SignIn_OpenGiftBox View;
    Button backButton;
    NotificationType type;
    /// <summary>
    /// Stays -1 until SetWhatsInBox is called.
    /// </summary>
    int level = -1;

    public GiftBoxViewHandler(UIBase component) : base(component)
    {
        View = component as UI_SignIn_OpenGiftBox;
        backButton = View.transform.Find("BackButton").GetComponent<Button>();
        backButton.onClick.AddListener(OnClickBack);
    }

    public void SetWhatsInBox(string s, int level)
    {
        this.level = level;
    }

    public void ShowGiftBoxView(string viewName, NotificationType type)
    {
        this.type = type;
        UIManager.Instance.ShowUI("GiftBoxView");
        backButton.enabled = false;
        View.StartCoroutine("EnableClose");
    }

    private void OnClickBack()
    {
        AudioController._instance.PlayMusic(5);
        View.Close();
        UIManager.Instance.GetHandler<NotificationViewHandler>().ShowNotification(type, level);
    }
}
