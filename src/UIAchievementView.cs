/*
 * An achievements view that slides in each time it is enabled and passes back clicks to
 * OnClickBack.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIAchievementView : UIBase {
    public OrderCallback OnClickBack;

    public Button btn_Back;
    public Transform SettingPanel;
    public Image Bg;
    public GameObject RewardPanel;
    public Button btn_Reward;
    public Button btn_AdReward;
    public Transform layoutForAchievement;
    public GameObject AchievementItem;

    public Image img_Achievement;
    public GameObject circle;
    public GameObject Heart;
    public void OnEnable()
    {
        // ChangeStartValue restarts each tween from off-screen or clear, so every opening replays
        // the full entrance.
        Bg.DOColor(Color.white, 0.4f).ChangeStartValue(Color.clear);
        SettingPanel.DOLocalMoveY(0, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, 2000, 0));
        btn_Back.transform.DOLocalMoveY(-650, 0.4f).SetEase(Ease.OutBack).ChangeStartValue(new Vector3(0, -1600, 0));
    }

    public void Start()
    {
        btn_Back.onClick.AddListener(Back);
    }

    public void Back()
    {
        // OnClickBack must be assigned before the first click.
        OnClickBack();
    }
}
