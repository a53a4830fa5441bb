/*
 * Drives the celebration pop-up. It holds one panel per notification kind together with their
 * texts, and fades the background in on each enable. Its close, start and ad-start clicks become
 * three callbacks. A click invokes whatever delegate is stored at that moment, so reassigning a
 * callback changes what the button does without rewiring any listener.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 庆典弹窗界面脚本
/// </summary>
public class UICeleNotificationView : UIBase
{
    public OrderCallback OnClickClose;
    public OrderCallback OnClickStart_CelebrationStart;//开始庆典，由ShowNotification按庆典索引赋值
    /// <summary>
    /// Assigned by the caller like the start callback, and a null value throws when the button is
    /// clicked.
    /// </summary>
    public OrderCallback OnClickAdStart_CelebrationStart;
    public Image Bg;
    public Transform MessagePanel;

    public GameObject Panel_CelebrationUnLock;
    public GameObject Panel_CelebrationReward;
    public GameObject Panel_CelebrationNeedPop;
    public GameObject Panel_CelebrationGetBuff;
    public GameObject Panel_CelebrationStart;
    public GameObject Panel_NotReady;
    public Text text_Name_CelebrationUnLock;
    public Text text_GoldText_CelebrationReward;
    public Text text_HeartText_CelebrationReward;
    public Text text_BUffDes_CelebrationGetBuff;
    public Text text_BUffDes_State;
    public Text text_GoldText_CelebrationStart;
    public Text text_HeartText_CelebrationStart;
    public Button btn_Close;
    public Button btn_Start_CelebrationStart;
    public Button btn_AdStart_CelebrationStart;

    public void OnEnable()
    {
        // Only the background fades here; MessagePanel is not tweened.
        Bg.DOColor(Color.white, 0.4f).ChangeStartValue(Color.clear);
    }

    public void Start()
    {
        btn_Close.onClick.AddListener(ClosePanel);
        btn_Start_CelebrationStart.onClick.AddListener(Start_CelebrationStart);
        btn_AdStart_CelebrationStart.onClick.AddListener(AdStart_CelebrationStart);
    }

    /// <summary>
    /// 关闭回调
    /// </summary>
    public void ClosePanel()
    {
        OnClickClose();
    }

    /// <summary>
    /// 开始庆典回调
    /// </summary>
    public void Start_CelebrationStart()
    {
        OnClickStart_CelebrationStart();
    }

    /// <summary>
    /// 看广告开始双倍庆典回调
    /// </summary>
    public void AdStart_CelebrationStart()
    {
        OnClickAdStart_CelebrationStart();
    }
}
