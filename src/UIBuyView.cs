/*
 * Drives the cat purchase view. On enable it tweens the panel in from 2000 above and the back
 * button from -1600 up to -720. The back button runs whichever OnClickBack is assigned.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买猫咪界面脚本
/// </summary>
public class UIBuyView : UIBase
{
    public OrderCallback OnClickBack;

    public Image Bg;
    public Transform BuyPanel;
    public Button btn_Back;
    public Transform layoutForEmployeeItem;
    public GameObject employeeItem;

    public void OnEnable()
    {
        Bg.DOColor(Color.white, 0.4f).ChangeStartValue(Color.clear);
        BuyPanel.DOLocalMoveY(0, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, 2000, 0));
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
