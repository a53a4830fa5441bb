/*
 * Runs the reward and notice popup. ShowNotification computes the offline gold, hides every panel,
 * enables the one for the requested NotificationType, and slides the popup in. The receive buttons
 * grant gold through MainGameViewHandler.UpdateMoney and then slide the popup out through
 * OnClickClose. The ad buttons grant a larger sum in the AdsManager callback and reopen the popup
 * on the panel that shows that sum. A new-employee notice can set showStory, which OnClickClose
 * consumes to open the story view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NotificationViewHandler : UIHandler
{
    public UINotificationView View;

    private Number offLineGold = Number.Zero;
    private float hour;
    private int money;
    /// <summary>
    /// Measured once, when the handler is built, from SaveData.LeftTime; later ShowNotification
    /// calls reuse this span.
    /// </summary>
    private TimeSpan OffLineDistance = DateTime.Now.Subtract(SaveData.Instance.LeftTime);
    private bool showStory = false;

    public NotificationViewHandler(UIBase component) : base(component)
    {
        View = component as UINotificationView;

        View.OnClickReceive_GameReceive = OnClickReceive_GameReceive;
        View.OnClickAd_GameReceive = OnClickAd_GameReceive;
        View.OnClickReceive_OffLineReceive = OnClickReceive_OffLineReceive;
        View.OnClickAd_OffLineReceive = OnClickAd_OffLineReceive;
        View.OnClickClose = OnClickClose;
        View.OnClickCloseTourist = OnClickCloseTourist;
    }
    public void OnClickCloseTourist()
    {
        OnClickClose(); 
    }

    public void OnClickReceive_GameReceive()
    {
        AudioController._instance.PlayMusic(5);

        // Grants the same Reward * 3555 that ShowNotification displays for GameReceive and
        // TouristReceive, read from the EmployeeDatas entry at MaxEmployeeLevel.
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 3555, OperationMode.Add, -1);

        OnClickClose();
    }
    public void OnClickAd_GameReceive()
    {

        AudioController._instance.PlayMusic(5);
        
        AdsManager.Instance.ShowAD(6, delegate
        {
            GameManager.Instance.i++;
            UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 88875, OperationMode.Add, -1);
            View.Close();
            Debug.Log("OnClickAd_GameReceive");
            // Reopens the popup on the WatchAdReceive panel, which shows the same Reward * 88875
            // just granted.
            ShowNotification(NotificationType.WatchAdReceive, -1);
        });
    }
    
    public void OnClickReceive_OffLineReceive()
    {
        AudioController._instance.PlayMusic(5);

        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(offLineGold, OperationMode.Add, -1);
        OnClickClose();
    }
    public void OnClickAd_OffLineReceive()
    {

        AudioController._instance.PlayMusic(5);

        AdsManager.Instance.ShowAD(7, delegate
        {
            GameManager.Instance.i++;
            // Five times the offline gold; because OffLineDistance is fixed, the value
            // ShowNotification recomputes next matches the amount granted here.
            UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(offLineGold * 5, OperationMode.Add, -1);
            View.Close();
            ShowNotification(NotificationType.OffLineWatchAdReceive, -1);
        });
    }

    public void OnClickClose()
    {
        AudioController._instance.PlayMusic(5);
        
        //bg asset bg color change white to clear
        View.Bg.DOColor(Color.clear, 0.4f);
        
        // Clearing the flag before opening the story keeps a later close from opening the story
        // again.
        if(showStory)
        {
            showStory = false;
            UIManager.Instance.GetHandler<StoryViewHandler>().ShowStory();
        }

        // Reverses the entrance at the end of ShowNotification: the panel slides to Y 2000 with
        // InBack, and the view closes only when that tween completes.
        View.MessagePanel.DOLocalMoveY(2000, 0.4f).OnComplete(() => 
        {
            View.Close();
        }).SetEase(Ease.InBack);
    }

    public void ShowNotification(NotificationType type, int lv = -1)
    {
        UIManager.Instance.ShowUI("NotificationView");

        View.Panel_GameReceive.SetActive(false);
        View.Panel_OffLineReceive.SetActive(false);
        View.Panel_WatchAdReceive.SetActive(false);
        View.Panel_WatchAdDoubleReceive.SetActive(false);
        View.Panel_UnderConstruction.SetActive(false);
        View.Panel_GetNewEmployee.SetActive(false);
        View.Panel_TouristReceive.SetActive(false);

        // Hours are truncated to seven decimals and then clamped to 0..8, so a clock set backwards
        // gives 0 and any absence longer than 8 hours counts as 8.
        hour = (float)OffLineDistance.TotalHours;
        hour = (int)(hour * 10000000) / 10000000.0f;
        if (hour >= 8)
        {
            hour = 8;
        }
        if (hour < 0)
        {
            hour = 0;
        }
        
        // Example: 2.5 hours at MaxEmployeeLevel 4 gives 2.5 * 3600 * 4 * 2 = 72000, which is
        // passed to Number as a string.
        money = (int)(hour * 3600 * SaveData.Instance.MaxEmployeeLevel * 2);
        offLineGold = new Number(money + "");

        switch (type)
        {
            case NotificationType.GameReceive:
                View.Panel_GameReceive.SetActive(true);
                View.text_GoldText_GameReceive.text = (SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 3555).ToString();
                break;
            case NotificationType.OffLineReceive:
                View.Panel_OffLineReceive.SetActive(true);
                View.text_GoldText_OffLineReceive.text = offLineGold.ToString();
                break;
            case NotificationType.OffLineWatchAdReceive:
                View.Panel_WatchAdReceive.SetActive(true);
                View.text_GoldText_WatchAdReceive.text = (offLineGold * 5).ToString();
                break;
            case NotificationType.WatchAdReceive:
                View.Panel_WatchAdReceive.SetActive(true);
                View.text_GoldText_WatchAdReceive.text = (SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 88875).ToString();
                break;
            case NotificationType.WatchAdDoubleReceive:
                View.Panel_WatchAdDoubleReceive.SetActive(true);
                break;
            case NotificationType.UnderConstruction:
                View.Panel_UnderConstruction.SetActive(true);
                break;
            case NotificationType.GetNewEmployee:

                // With lv -1 the method returns here, after ShowUI and the panel resets but before
                // the entrance tweens at the end run.
                if (lv == -1)
                    return;
                View.Panel_GetNewEmployee.SetActive(true);

                // EmployeeDatas is read at lv - 1 here, while the reward amounts read it at
                // MaxEmployeeLevel, so lv 0 would read index -1.
                string Name = SaveData.Instance.EmployeeDatas[lv - 1].Name[SaveData.Instance.Language];
                // Levels 1..9 load a zero-padded name (3 loads full03), and levels 10 to
                // DEFAULT_MAXLV load the plain number (full12); outside that range the sprite is
                // left as it was.
                if (lv > 0 && lv <= 9) View.full_Character.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full0" + lv);
                else if (lv >= 10 && lv <= GameDefines.DEFAULT_MAXLV) View.full_Character.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/fullcharacter/full" + lv);

                View.text_EmployeeName_GetNewEmployee.text = Name;
                // Advances StoryIdx when MaxEmployeeLevel equals the next story entry's Level; the
                // story itself opens later, from OnClickClose.
                if (SaveData.Instance.StoryIdx + 1 < SaveData.Instance.StoryDatas.Count && SaveData.Instance.MaxEmployeeLevel == SaveData.Instance.StoryDatas[SaveData.Instance.StoryIdx + 1].Level)
                {
                    SaveData.Instance.StoryIdx++;
                    showStory = true;
                }
                break;
            case NotificationType.TouristReceive:
                View.Panel_TouristReceive.SetActive(true);
                View.text_GoldText_TouristReceive.text = (SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 3555).ToString();
                break;

        }

        // ChangeStartValue starts each tween from the closed state, a clear background and the
        // panel at Y 2000, whatever the current values are.
        View.Bg.DOColor(Color.white, 0.4f).ChangeStartValue(Color.clear);
        View.MessagePanel.DOLocalMoveY(0, 0.4f).ChangeStartValue(2000).SetEase(Ease.OutBack);
    }
}
