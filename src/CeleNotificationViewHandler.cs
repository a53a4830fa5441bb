/*
 * Shows one celebration notice panel, chosen by CeleNotificationType, and slides it in from above.
 * For a celebration start, it rolls the gold and heart rewards, stores them in SaveData and tells
 * MapViewHandler's view to start that celebration. ShowNotification must run before either start
 * handler, because it binds the view's start buttons to them with the chosen index. The stored
 * rewards are what the CelebrationReward notice later displays.
 */
using DG.Tweening;
using UnityEngine;

public class CeleNotificationViewHandler : UIHandler
{
    public UICeleNotificationView View;

    public CeleNotificationViewHandler(UIBase component) : base(component)
    {
        View = component as UICeleNotificationView;
        View.OnClickClose = OnClickClose;
    }

    public void OnClickAdStart_CelebrationStart(int index)
    {
        AudioController._instance.PlayMusic(5);
        AdsManager.Instance.ShowAD(5, () =>
        {
            GameManager.Instance.i++;
            // Rolls each reward at 1 to 1.5 times its base. For example, GoldReward 100 with a
            // roll of 0.2 gives 120, which this ad path then doubles to 240 before storing.
            Number gold = DataManager.CelebrationDatas[index].GoldReward * UnityEngine.Random.Range(0, 0.5f) + DataManager.CelebrationDatas[index].GoldReward;
            Number heart = DataManager.CelebrationDatas[index].HeartReward * UnityEngine.Random.Range(0, 0.5f) + DataManager.CelebrationDatas[index].HeartReward;

            SaveData.Instance.CelebrationGoldReward = gold * 2f;
            SaveData.Instance.CelebrationHeartReward = heart * 2f;
            UIManager.Instance.GetHandler<MapViewHandler>().View.OnCelebrationStart(index);
            OnClickClose();
        });
    }
    public void OnClickStart_CelebrationStart(int index)
    {
        AudioController._instance.PlayMusic(5);
        // Uses the same roll as the ad path, but stores the rewards without doubling.
        Number gold = DataManager.CelebrationDatas[index].GoldReward * UnityEngine.Random.Range(0, 0.5f) + DataManager.CelebrationDatas[index].GoldReward;
        Number heart = DataManager.CelebrationDatas[index].HeartReward * UnityEngine.Random.Range(0, 0.5f) + DataManager.CelebrationDatas[index].HeartReward;

        SaveData.Instance.CelebrationGoldReward = gold;
        SaveData.Instance.CelebrationHeartReward = heart;
        UIManager.Instance.GetHandler<MapViewHandler>().View.OnCelebrationStart(index);
        OnClickClose();
    }

    public void OnClickClose()
    {
        AudioController._instance.PlayMusic(5);
        View.Bg.DOColor(Color.clear, 0.4f);
        // The view closes only when the slide-out tween completes, 0.4 s later.
        View.MessagePanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.InBack).OnComplete(() =>
        {
            View.Close();
        });
    }



    public void ShowNotification(CeleNotificationType type, int index = -1)
    {
        // Every panel is hidden first, so only the one picked by the switch is visible, whatever
        // the previous notice showed.
        UIManager.Instance.ShowUI("CeleNotificationView");
        View.Panel_CelebrationGetBuff.SetActive(false);
        View.Panel_CelebrationUnLock.SetActive(false);
        View.Panel_CelebrationStart.SetActive(false);
        View.Panel_CelebrationReward.SetActive(false);
        View.Panel_CelebrationNeedPop.SetActive(false);
        View.Panel_NotReady.SetActive(false);

        switch (type)
        {
            case CeleNotificationType.CelebrationUnLock:
                View.Panel_CelebrationUnLock.SetActive(true);
                // CelebrationUnLock and CelebrationGetBuff index their tables directly, so callers
                // must pass a real index rather than the default -1.
                View.text_Name_CelebrationUnLock.text = DataManager.CelebrationDatas[index].Name[SaveData.Instance.Language];
                break;
            case CeleNotificationType.CelebrationReward:
                View.Panel_CelebrationReward.SetActive(true);
                View.text_GoldText_CelebrationReward.text = SaveData.Instance.CelebrationGoldReward.ToString();
                View.text_HeartText_CelebrationReward.text = SaveData.Instance.CelebrationHeartReward.ToString();
                break;
            case CeleNotificationType.CelebrationNeedPop:
                View.Panel_CelebrationNeedPop.SetActive(true);
                break;
            case CeleNotificationType.CelebrationGetBuff:
                View.Panel_CelebrationGetBuff.SetActive(true);
                View.text_BUffDes_CelebrationGetBuff.text = DataManager.BuffDatas[index].Description[SaveData.Instance.Language];
                // Index 4 also does the following: it sets SpeedUpTotalTime to 300, disables the
                // main view's ad button and shows its timer text, records buff 4 in GetBuffList
                // and refreshes the settings view.
                if (index == 4)
                {
                    View.text_BUffDes_State.text = SaveData.Instance.CodeStringDatas[3].CodeString[SaveData.Instance.Language];
                    SaveData.Instance.SpeedUpTotalTime = 300;
                    UIManager.Instance.GetHandler<MainGameViewHandler>().View.btn_Ad.interactable = false;
                    UIManager.Instance.GetHandler<MainGameViewHandler>().View.text_AdTime.gameObject.SetActive(true);
                    SaveData.Instance.GetBuffList[4] = true;

                    UIManager.Instance.GetHandler<SettingViewHandler>().UpdateSettingInfo();
                }
                break;
            case CeleNotificationType.CelebrationStart:
                // Without an index, the method returns before the slide-in tween, leaving every
                // panel hidden.
                if (index == -1) return;
                View.Panel_CelebrationStart.SetActive(true);
                // The displayed range, from base to base times 1.5, matches the roll made in the
                // start handlers.
                View.text_GoldText_CelebrationStart.text = (DataManager.CelebrationDatas[index].GoldReward).ToString() + " - " + (DataManager.CelebrationDatas[index].GoldReward * 1.5f).ToString();
                View.text_HeartText_CelebrationStart.text = (DataManager.CelebrationDatas[index].HeartReward).ToString() + " - " + (DataManager.CelebrationDatas[index].HeartReward * 1.5f).ToString();
                // These delegates are rebound on every call, so the buttons act on the celebration
                // that was shown last.
                View.OnClickStart_CelebrationStart = () => OnClickStart_CelebrationStart(index);
                View.OnClickAdStart_CelebrationStart = () => OnClickAdStart_CelebrationStart(index);
                break;

            case CeleNotificationType.NotReady:
                View.Panel_NotReady.SetActive(true);
                break;
        }
        // ChangeStartValue puts the panel at y 2000 before each slide-in, so it always drops from
        // the same height with an OutBack ease.
        View.MessagePanel.DOLocalMoveY(0, 0.4f).ChangeStartValue(new Vector3(0, 2000, 0)).SetEase(Ease.OutBack);
    }
}
