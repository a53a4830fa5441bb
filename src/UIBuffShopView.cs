/*
 * Drives the buff shop view. Enabling it tweens the background, panel and back button in from
 * off-screen. The back button calls OnClickBack, which BuffShopViewHandler sets to its slide-out
 * close.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buff商店界面脚本
/// </summary>
public class UIBuffShopView : UIBase
{
    public OrderCallback OnClickBack;

    public Image Bg;
    public Transform BuffShopPanel;
    public Button btn_Back;
    public Transform layoutForBuff;
    public GameObject BuffItem;

    public void OnEnable()
    {
        Bg.DOColor(Color.white, 0.4f).ChangeStartValue(Color.clear);
        BuffShopPanel.DOLocalMoveY(0, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, 2000, 0));
        btn_Back.transform.DOLocalMoveY(-720, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, -1600, 0));
    }

    public void Start()
    {
        btn_Back.onClick.AddListener(Back);
    }

    public void Back()
    {
        OnClickBack();
    }
}
