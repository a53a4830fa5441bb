/*
 * Lists every celebration from DataManager as an item built from a template into a layout. Each
 * item shows the name, duration and reward range, plus either an unlock price or a start button.
 * Unlocking spends hearts through MapViewHandler, marks the celebration in
 * SaveData.UnlockCelebrationList and rebuilds the list. Starting passes the chosen index to
 * CeleNotificationViewHandler, which shows the confirmation. Every outcome is reported through
 * CeleNotificationViewHandler or MessageViewHandler.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CelebrationViewHandler : UIHandler
{
    public UICelebrationView View;

    public CelebrationViewHandler(UIBase component) : base(component)
    {
        View = component as UICelebrationView;
        View.OnClickBack = OnClickBack;
        View.OnClickWatchAdReduceTime = OnClickWatchAdReduceTime;
        // Sets the layout's size once and then builds the list, so the view is filled as soon as
        // the handler exists.
        View.layoutForCelebration.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 734);
        UpdateAllCelebration();
    }

    private void OnClickWatchAdReduceTime()
    {
        AudioController._instance.PlayMusic(5);
        // The ad offer is refused with a message while the celebration state is Colding or Ready.
        // In any other state, a completed ad adds 300 to the map view's timeReduce.
        if (SaveData.Instance.CurrentCelebrationType == CelebrationType.Colding || SaveData.Instance.CurrentCelebrationType == CelebrationType.Ready)
        {
            UIManager.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[32].CodeString[SaveData.Instance.Language]);
        }
        else
        {
            AdsManager.Instance.ShowAD(5, () =>
            {
                UIManager.Instance.GetHandler<MapViewHandler>().View.timeReduce += 300;
                GameManager.Instance.i++;
            });
        }
    }

    public void OnClickBack()
    {
        AudioController._instance.PlayMusic(5);
        View.Bg.DOColor(Color.clear, 0.4f);
        View.btn_Back.transform.DOLocalMoveY(-1600, 0.4f).SetEase(Ease.InBack);
        View.CelebrationPanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.InBack).OnComplete(() =>
        {
            View.Close();
        });
    }

    public void OnClickStartBtn(int index)
    {
        AudioController._instance.PlayMusic(5);
        // Starting requires the Ready state; otherwise the NotReady notice appears and this list
        // stays open.
        if (SaveData.Instance.CurrentCelebrationType != CelebrationType.Ready)
        {
            UIManager.Instance.GetHandler<CeleNotificationViewHandler>().ShowNotification(CeleNotificationType.NotReady);
            return;
        }
        else
        {
            UIManager.Instance.GetHandler<CeleNotificationViewHandler>().ShowNotification(CeleNotificationType.CelebrationStart, index);
            // Closes this list after requesting the start notice, leaving only the confirmation on
            // screen.
            View.Close();
        }
    }

    public void OnClickLockBtn(int index)
    {
        AudioController._instance.PlayMusic(5);
        // Hearts are checked before any are spent. On success, the price is subtracted, the flag
        // is set and the list is rebuilt, so this item swaps its lock button for a start button
        // before the unlock notice shows.
        if (SaveData.Instance.Heart < DataManager.CelebrationDatas[index].Price)
        {
            UIManager.Instance.GetHandler<CeleNotificationViewHandler>().ShowNotification(CeleNotificationType.CelebrationNeedPop);
            return;
        }
        else
        {
            UIManager.Instance.GetHandler<MapViewHandler>().UpdateHeart(DataManager.CelebrationDatas[index].Price, OperationMode.Subtract);
            SaveData.Instance.UnlockCelebrationList[index] = true;
            UpdateAllCelebration();
            UIManager.Instance.GetHandler<CeleNotificationViewHandler>().ShowNotification(CeleNotificationType.CelebrationUnLock, index);
        }
    }


    public void UpdateAllCelebration()
    {
        // Destroy is deferred to the end of the frame, so this loop sees a stable childCount.
        for (int i = 0; i < View.layoutForCelebration.transform.childCount; i++)
        {
            Object.Destroy(View.layoutForCelebration.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < GameDefines.DEFAULT_CELEBRATION_COUNT; i++)
        {
            UpdateCelebration(i);
        }
    }

    private void UpdateCelebration(int index)
    {
        GameObject Celebration = Object.Instantiate(View.CelebrationItem, View.layoutForCelebration);
        // Children are found by position (1, 2, 5, 6, 7, 8), so reordering the template's children
        // breaks these lookups.
        Text CelebrationName = Celebration.transform.GetChild(1).GetComponent<Text>();
        Text CelebrationTime = Celebration.transform.GetChild(2).GetComponent<Text>();
        Text CelebrationGoldReward = Celebration.transform.GetChild(5).GetComponent<Text>();
        Text CelebrationHeartReward = Celebration.transform.GetChild(6).GetComponent<Text>();
        Button StartBtn = Celebration.transform.GetChild(7).GetComponent<Button>();
        Button LockBtn = Celebration.transform.GetChild(8).GetComponent<Button>();
        Text PriceText = LockBtn.transform.GetChild(0).GetChild(0).GetComponent<Text>();
        var data = DataManager.CelebrationDatas[index];
        CelebrationName.text = data.Name[SaveData.Instance.Language];
        // data.Time is divided by 60 and followed by localized string 42. For example, a Time of
        // 90 shows 1.5.
        CelebrationTime.text = data.Time / 60f + SaveData.Instance.CodeStringDatas[42].CodeString[SaveData.Instance.Language];
        CelebrationGoldReward.text = data.GoldReward.ToString() + "-" + (data.GoldReward * 1.5f).ToString();
        CelebrationHeartReward.text = data.HeartReward.ToString() + "-" + (data.HeartReward * 1.5f).ToString();

        // A locked item keeps its start button with no listener, so only the lock button reacts.
        // An unlocked item hides the lock button and wires the start button instead.
        if (SaveData.Instance.UnlockCelebrationList[index] == false)
        {
            PriceText.text = data.Price.ToString();
            LockBtn.onClick.AddListener(() =>
            {
                OnClickLockBtn(index);
            });
        }
        else
        {
            LockBtn.gameObject.SetActive(false);
            StartBtn.onClick.AddListener(() =>
            {
                OnClickStartBtn(index);
            });
        }
    }
}
