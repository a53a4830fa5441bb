/*
 * Shows a story dialogue panel that slides and fades in whenever it is enabled. Clicks on its two
 * option buttons and on the panel itself become calls of OnClickOptionA, OnClickOptionB and
 * OnClickPanel, which the owner must assign before any click, since invoking an unassigned
 * delegate throws.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIStoryView : UIBase
{
    public OrderCallback OnClickOptionA;
    public OrderCallback OnClickOptionB;
    public OrderCallback OnClickPanel;

    public Transform StoryPanel;

    public Image Bg;
    public Button btn_OptionA;
    public Button btn_OptionB;
    public Button btn_PanelCont;

    public Image Img_EmployeePic;
    public Image Img_PlayerPic;

    public Image Img_EmployeeRng;
    public Image Img_PlayerRng;

    public Text Speaker;
    public Text Line;
    public Text text_OptionA;
    public Text text_OptionB;

    public void OnEnable()
    {
        // 界面动画
        Bg.DOColor(Color.white,0.4f).ChangeStartValue(Color.clear);
        // ChangeStartValue makes both tweens restart from a clear background and a panel 2000
        // units above on every enable, so the entrance replays each time the view opens.
        StoryPanel.transform.DOLocalMoveY(0f,0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0f,2000f,0f));
    }
    
    public void Start()
    {
        btn_OptionA.onClick.AddListener(SelectOptionA);
        btn_OptionB.onClick.AddListener(SelectOptionB);
        btn_PanelCont.onClick.AddListener(StoryCont);

        btn_OptionA.gameObject.SetActive(false);
        btn_OptionB.gameObject.SetActive(false);

        Img_EmployeeRng.gameObject.SetActive(true);
        Img_PlayerRng.gameObject.SetActive(false);
    }

    public void SelectOptionA()
    {
        OnClickOptionA();
    }

    public void SelectOptionB()
    {
        OnClickOptionB();
    }
    
    public void StoryCont()
    {
        OnClickPanel();
    }
    
    public void Update()
    {
        
    }
}
