/*
 * Drives the celebration choice view. Enabling it tweens the background, panel and back button in.
 * Start hooks the back and watch-ad buttons to OnClickBack and OnClickWatchAdReduceTime.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 庆典选择界面脚本
/// </summary>
public class UICelebrationView : UIBase
{
    public OrderCallback OnClickBack;
    public OrderCallback OnClickWatchAdReduceTime;

    public Image Bg;
    public Transform CelebrationPanel;
    public Button btn_Back;
    public Button btn_WatchAdReduceTime;
    public Transform layoutForCelebration;
    public GameObject CelebrationItem;
    public Text timeText;//庆典剩余时间
    public Text text;

    public void OnEnable()
    {
        Bg.DOColor(Color.white, 0.4f).ChangeStartValue(Color.clear);
        // The panel rises from 2000 to 0 with an overshoot ease, and the back button settles at
        // -720.
        CelebrationPanel.DOLocalMoveY(0, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, 2000, 0));
        btn_Back.transform.DOLocalMoveY(-720, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, -1600, 0));
    }

    public void Start()
    {
        btn_Back.onClick.AddListener(Back);
        btn_WatchAdReduceTime.onClick.AddListener(WatchAdReduceTime);
    }

    public void Back()
    {
        OnClickBack();
    }

    public void WatchAdReduceTime()
    {
        // Read at click time, so the handler can assign it any time before the first click.
        OnClickWatchAdReduceTime();
    }
}
