/*
 * Drives the daily gold view. Start routes the get and close buttons to OnClickGet and
 * OnClickClose, which DailyViewHandler assigns in its constructor.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每日金币界面脚本
/// </summary>
public class UIDailyView : UIBase
{
    public OrderCallback OnClickGet;
    public OrderCallback OnClickClose;
    public Button btn_Get;
    public Button btn_Close;
    public Text[] text_DailyGolds;//一周7天的金币数
    public GameObject[] go_DailyGots;//一周7天的已领取标记

    public void Start()
    {
        btn_Get.onClick.AddListener(Get);
        btn_Close.onClick.AddListener(ClosePanel);
    }

    public void Get()
    {
        OnClickGet();
    }

    public void ClosePanel()
    {
        OnClickClose();
    }
}
