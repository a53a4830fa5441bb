/*
 * Builds the achievement list and pays out achievement rewards. The constructor wires the back
 * button and fills the layout. For each unlocked achievement whose reward is unclaimed, the item's
 * button opens the shared reward panel and points that panel's two buttons at this index. Both
 * claim paths mark the reward as taken in SaveData, add money through MainGameViewHandler, hide
 * the panel and rebuild the whole list, so every item again matches the saved flags.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class AchievementViewHandler : UIHandler
{
    public UIAchievementView View;
    private List<GameObject> needToLastGo;

    public AchievementViewHandler(UIBase component) : base(component)
    {
        View = component as UIAchievementView;
        View.OnClickBack = OnClickBack;
        ((RectTransform)View.layoutForAchievement.transform).sizeDelta = new Vector2(0, 4250);
        UpdateAllAchievement();
    }

    public void OnClickAdReward(int index)
    {
        //播放视频
        AudioController._instance.PlayMusic(5);
        // The reward is granted only inside the callback passed to ShowAD, so nothing is paid or
        // marked claimed unless that callback runs. The payout is five times the plain claim:
        // Reward 100 at MaxEmployeeLevel 3 adds 1500 here versus 300.
        AdsManager.Instance.ShowAD(9,()=> 
        {
        SaveData.Instance.GetAchievementRewardList[index] = true;
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(DataManager.AchievementDatas[index].Reward* SaveData.Instance.MaxEmployeeLevel*5, OperationMode.Add);
        View.RewardPanel.SetActive(false);
        UpdateAllAchievement();
    });
        
    }

    public void OnClickReward(int index)
    {
        AudioController._instance.PlayMusic(5);
        SaveData.Instance.GetAchievementRewardList[index] = true;
        // The payout scales with the highest employee level: Reward 100 at MaxEmployeeLevel 3 adds
        // 300.
        UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(DataManager.AchievementDatas[index].Reward* SaveData.Instance.MaxEmployeeLevel, OperationMode.Add);
        View.RewardPanel.SetActive(false);
        // Rebuilding turns this item into its claimed state, which hides its button so the reward
        // cannot be requested again from the list.
        UpdateAllAchievement();
    }

    private void OnClickBack()
    {
        // The fade and both slides last 0.4 s. Only the panel tween closes the view on completion,
        // so the view stays active until the animation ends.
        View.Bg.DOColor(Color.clear, 0.4f);
        View.btn_Back.transform.DOLocalMoveY(-1600, 0.4f).SetEase(Ease.InBack);
        View.SettingPanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.InBack).OnComplete(() =>
       {
           View.Close();
       });
    }

    private void OnClickGetReward(int index)
    {
        View.RewardPanel.SetActive(true);
        // Uses the same "Sprites/play" + index path as the list item photo, so the panel shows
        // that achievement's picture.
        View.img_Achievement.sprite = Resources.Load<Sprite>("Sprites/play" + index);
    }


    public void UpdateAllAchievement()
    {
        // Object.Destroy takes effect at the end of the frame, so childCount stays constant during
        // this loop and every old item is queued for removal.
        for (int i = 0; i < View.layoutForAchievement.transform.childCount; i++)
        {
            Object.Destroy(View.layoutForAchievement.transform.GetChild(i).gameObject);
        }
        needToLastGo = new List<GameObject>();
        // Items are created in index order, so their order in the layout matches the achievement
        // index.
        for (int i = 0; i < GameDefines.DEFAULT_ACHIEVEMENT_COUNT; i++)
        {
            UpdateAchievement(i);
        }

    }

    private void UpdateAchievement(int index)
    {
        // Relies on the prefab's child order: 1 title, 2 description, 5 claim button with ready
        // (0) and locked (1) children, 6 claimed marker, 7 photo. Reordering the prefab breaks
        // these lookups.
        GameObject go = Object.Instantiate(View.AchievementItem, View.layoutForAchievement);
        Text titleDes = go.transform.GetChild(1).GetComponent<Text>();
        Text contentDes = go.transform.GetChild(2).GetComponent<Text>();
        Button getArchieve = go.transform.GetChild(5).GetComponent<Button>();
        GameObject getArchieveReady = go.transform.GetChild(5).GetChild(0).gameObject;
        GameObject getArchieveNo = go.transform.GetChild(5).GetChild(1).gameObject;
        GameObject getArchieveOk = go.transform.GetChild(6).gameObject;
        //取图片，副本编号
        Image photo = go.transform.GetChild(7).GetComponent<Image>();

        AchievementData data = DataManager.AchievementDatas[index];


        // Photos are loaded only for indices 0 to 15; other items keep the prefab's sprite.
        if (index >= 0 && index <= 15)
        {
            photo.sprite = Resources.Load<Sprite>("Sprites/play" + index);
        }
        // An achievement counts as complete only when saved progress equals data.Num exactly. Any
        // other value, including one above Num, shows the locked state.
        if (data.Num == SaveData.Instance.AchievementList[index])
        {
            if (SaveData.Instance.GetAchievementRewardList[index])
            {
                titleDes.text = data.Name[SaveData.Instance.Language];
                contentDes.text = data.Description[SaveData.Instance.Language];
                getArchieve.gameObject.SetActive(false);
            }
            else
            {
                titleDes.text = data.Name[SaveData.Instance.Language];
                contentDes.text = data.Description[SaveData.Instance.Language];
                getArchieve.gameObject.SetActive(true);
                getArchieveOk.gameObject.SetActive(false);
                getArchieveReady.SetActive(true);
                getArchieveNo.SetActive(false);
                // The lambda captures index. RemoveAllListeners runs before each AddListener, so
                // the shared panel buttons pay out only for the item opened most recently.
                getArchieve.onClick.AddListener(() =>
                {
                    OnClickGetReward(index);
                    View.btn_Reward.onClick.RemoveAllListeners();
                    View.btn_Reward.onClick.AddListener(() =>
                    {
                        OnClickReward(index);
                    });
                    View.btn_AdReward.onClick.RemoveAllListeners();
                    View.btn_AdReward.onClick.AddListener(() =>
                    {
                        OnClickAdReward(index);
                    });
                });
                getArchieveReady.transform.GetChild(0).GetComponent<Text>().text = data.Reward.ToString();
            }
        }
        else
        {
            titleDes.text = "???";
            contentDes.text = "???";
            getArchieve.gameObject.SetActive(true);
            // Locked items show the claim button but disabled, with title, description and reward
            // text shown as "???".
            getArchieve.interactable = false;
            getArchieveOk.gameObject.SetActive(false);
            getArchieveReady.SetActive(false);
            getArchieveNo.SetActive(true);
            //视情况更改文本内容
            getArchieveNo.transform.GetChild(0).GetComponent<Text>().text = "???";
        }
    }
}
