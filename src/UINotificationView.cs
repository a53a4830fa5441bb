/*
 * Pop-up panel view whose buttons forward to OrderCallback delegates that a handler assigns, while
 * Update keeps the money text current. The tourist panel reuses the instant-income receive and ad
 * callbacks. The watch-ad, double-reward, under-construction and new-employee close buttons all
 * share ClosePanel, so one OnClickClose handler has to serve each of those panels; only the
 * tourist close button has its own callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 游戏弹窗界面脚本
/// </summary>
public class UINotificationView : UIBase
{
    /// <summary>
    /// Each delegate must be assigned before its button is clicked, because invoking a null
    /// delegate throws a NullReferenceException.
    /// </summary>
    public OrderCallback OnClickReceive_GameReceive;
    public OrderCallback OnClickAd_GameReceive;
    public OrderCallback OnClickReceive_OffLineReceive;
    public OrderCallback OnClickAd_OffLineReceive;
    public OrderCallback OnClickClose;
    public OrderCallback OnClickCloseTourist;
    public Image Bg;
    public Transform MessagePanel;

    #region 告诉面板
    public GameObject Panel_Notification;
    public GameObject Panel_GameReceive;
    public GameObject Panel_OffLineReceive;
    public GameObject Panel_WatchAdReceive;
    public GameObject Panel_WatchAdDoubleReceive;
    public GameObject Panel_UnderConstruction;
    public GameObject Panel_GetNewEmployee;
    public GameObject Panel_TouristReceive;
    public Text text_NumberMoney;
    public Button share1;
    public Button share2;
    public Button btn_Receive_GameReceive;
    public Button btn_Ad_GameReceive;
    public Text text_GoldText_GameReceive;
    public Button btn_Receive_OffLineReceive;
    public Button btn_Ad_OffLineReceive;
    public Text text_GoldText_OffLineReceive;
    public Button btn_Close_WatchAdReceive;
    public Text text_GoldText_WatchAdReceive;
    public Button btn_Close_WatchAdDoubleReceive;
    public Button btn_Close_UnderConstruction;
    public Image full_Character;
    public Button btn_Close_GetNewEmployee;
    public Text text_EmployeeName_GetNewEmployee;
    public Button btn_Receive_TouristReceive;
    public Button btn_Close_Tourist;
    public Button btn_Ad_TouristReceive;
    public Text text_GoldText_TouristReceive;

    public void Start()
    {
        btn_Receive_GameReceive.onClick.AddListener(Receive_GameReceive);
        btn_Ad_GameReceive.onClick.AddListener(Ad_GameReceive);
        btn_Receive_TouristReceive.onClick.AddListener(Receive_GameReceive);
        btn_Ad_TouristReceive.onClick.AddListener(Ad_GameReceive);
        btn_Receive_OffLineReceive.onClick.AddListener(Receive_OffLineReceive);
        btn_Ad_OffLineReceive.onClick.AddListener(Ad_OffLineReceive);
        btn_Close_WatchAdReceive.onClick.AddListener(ClosePanel);
        btn_Close_WatchAdDoubleReceive.onClick.AddListener(ClosePanel);
        btn_Close_UnderConstruction.onClick.AddListener(ClosePanel);
        btn_Close_GetNewEmployee.onClick.AddListener(ClosePanel);
        btn_Close_Tourist.onClick.AddListener(CloseTourist);
    }
    /// <summary>
    /// 关闭游客弹窗回调
    /// </summary>
    public void CloseTourist()
    {
        OnClickCloseTourist();
    }
    /// <summary>
    /// 瞬间收入领取按钮回调
    /// </summary>
    public void Receive_GameReceive()
    {
        OnClickReceive_GameReceive();
    }

    /// <summary>
    /// 看广告回调
    /// </summary>
    public void Ad_GameReceive()
    {
        OnClickAd_GameReceive();
    }

    /// <summary>
    /// 离线奖励领取回调
    /// </summary>
    public void Receive_OffLineReceive()
    {
        OnClickReceive_OffLineReceive();
    }

    /// <summary>
    /// 离线奖励广告回调
    /// </summary>
    public void Ad_OffLineReceive()
    {
        OnClickAd_OffLineReceive();
    }
    
    /// <summary>
    /// 关闭回调
    /// </summary>
    public void ClosePanel()
    {
        OnClickClose();
    }


    #endregion
    private void Update()
    {
        // Recomputes the money text every frame as the reward of the entry at MaxEmployeeLevel
        // times 360, so a reward of 5 shows 1800. MaxEmployeeLevel must be a valid index into
        // EmployeeDatas.
        text_NumberMoney.text = (SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 360f).ToString();
    }
}
