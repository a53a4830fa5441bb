/*
 * Drives the archive screen. Each time it is enabled, it shows the highest cat level and tweens
 * the background, panel and back button in. Start routes the two buttons to callbacks that the
 * handler assigns.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 猫咪图鉴界面脚本
/// </summary>
public class UIArchiveView : UIBase
{
    public OrderCallback OnClickBack;
    public OrderCallback OnClickGift;

    public Image Bg;
    public Transform ArchivePanel;
    public Button btn_Back;
    public Button btn_Gift;
    public Text text_CatNumber;
    public List<GameObject> ArchiveGrids;
    public GameObject[] ArchiveNoName;
    public GameObject[] ArchiveDes;
    public GameObject EmployeeFullCharacter;
    public GameObject NothaveEmployeeItem;

    public void OnEnable()
    {
        text_CatNumber.text = SaveData.Instance.MaxEmployeeLevel.ToString();
        // ChangeStartValue makes every opening replay from the hidden state: clear colour, panel
        // 2000 above, button at -1600.
        Bg.DOColor(Color.white, 0.4f).ChangeStartValue(Color.clear);
        ArchivePanel.DOLocalMoveY(0, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, 2000, 0));
        btn_Back.transform.DOLocalMoveY(-720, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, -1600, 0));
    }

    public void Start()
    {
        btn_Back.onClick.AddListener(Back);
        btn_Gift.onClick.AddListener(Gift);
    }

    public void Back()
    {
        // Throws NullReferenceException if OnClickBack is still unassigned when the button is
        // clicked.
        OnClickBack();
    }

    public void Gift()
    {
        OnClickGift();
    }
}
