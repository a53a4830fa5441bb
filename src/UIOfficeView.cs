/*
 * Drives an office screen. On each enable it fades the background in from clear, slides the panel
 * down from y 2000 and slides the back button up from y -1600, each over 0.4 seconds with an
 * overshooting ease. Start wires the back, ad and five level-up buttons to methods that only
 * forward the click to a matching public callback, so the owner of this view sets those callbacks
 * and does the work.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIOfficeView : UIBase
{
    public OrderCallback OnClickBack;
    public OrderCallback OnClickLevelUP_01;
    public OrderCallback OnClickLevelUP_02;
    public OrderCallback OnClickLevelUP_03;
    public OrderCallback OnClickLevelUP_04;
    public OrderCallback OnClickLevelUP_05;
    public OrderCallback OnClickAd;
    public Transform layoutForBuildingItem;
 
    public Button btn_Back;
    public Transform officePanel;
    public Image Bg;
    public Button btn_Ad;
    public Text text_Time;
    public GameObject buildingItem_01, buildingItem_02, buildingItem_03, buildingItem_04, buildingItem_05;
    public Button btn_BuildingLevelUP_01, btn_BuildingLevelUP_02, btn_BuildingLevelUP_03, btn_BuildingLevelUP_04, btn_BuildingLevelUP_05;
    public GameObject employeeArmatureItem;

    public void OnEnable()
    {
        Bg.DOColor(Color.white, 0.4f).ChangeStartValue(Color.clear);
        officePanel.transform.DOLocalMoveY(0, 0.4f).ChangeStartValue(new Vector3(0, 2000, 0)).SetEase(Ease.OutBack);
        btn_Back.transform.DOLocalMoveY(-720, 0.4f).ChangeStartValue(new Vector3(0, -1600, 0)).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Listeners are added in Start, which runs once per object, so showing and hiding the view
    /// again does not stack duplicate handlers.
    /// </summary>
    public void Start()
    {
        btn_Back.onClick.AddListener(Back);
        btn_BuildingLevelUP_01.onClick.AddListener(LevelUP_01);
        btn_BuildingLevelUP_02.onClick.AddListener(LevelUP_02);
        btn_BuildingLevelUP_03.onClick.AddListener(LevelUP_03);
        btn_BuildingLevelUP_04.onClick.AddListener(LevelUP_04);
        btn_BuildingLevelUP_05.onClick.AddListener(LevelUP_05);
        btn_Ad.onClick.AddListener(Ad);

    }

    public void Ad()
    {
        OnClickAd.Invoke();
    }


    public void Back()
    {
        OnClickBack.Invoke();
    }

    /// <summary>
    /// Each level-up method ties one button to one callback by the same index; that callback must
    /// be set before a click, since Invoke is called on it directly.
    /// </summary>
    public void LevelUP_01()
    {
        OnClickLevelUP_01.Invoke();
    }
    public void LevelUP_02()
    {
        OnClickLevelUP_02.Invoke();
    }
    public void LevelUP_03()
    {
        OnClickLevelUP_03.Invoke();
    }
    public void LevelUP_04()
    {
        OnClickLevelUP_04.Invoke();
    }
    public void LevelUP_05()
    {
        OnClickLevelUP_05.Invoke();
    }
}
