/*
 * Task list screen: on each enable it fades in the backdrop and slides the task panel down and the
 * back button up into place; the back button calls OnClickBack, which the owner must assign.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UITaskView : UIBase
{
    public OrderCallback OnClickBack;
    public Button btn_Back;
    public Transform TaskPanel;
    public Image Bg;
    public Transform layoutForTask;
    public GameObject TaskItem;
    public Text timeText;


    public void OnEnable()
    {
        Bg.DOColor(Color.white,0.4f).ChangeStartValue(Color.clear);
        TaskPanel.transform.DOLocalMoveY(0f,0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0f,2000f,0f));
        btn_Back.transform.DOLocalMoveY(-536f,0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0f,-1600f,0f));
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
