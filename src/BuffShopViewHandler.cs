/*
 * Runs the buff shop panel. The constructor wires the back callback and builds one row per buff.
 * OnClickGetBuff spends hearts through MapViewHandler and marks the buff as owned in SaveData.
 * UpdateAllBuff then rebuilds every row, so the bought one shows as disabled. Closing plays
 * slide-out tweens and closes the view only when the panel tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;

public class BuffShopViewHandler : UIHandler
{
    public UIBuffShopView View;

    public BuffShopViewHandler(UIBase component) : base(component)
    {
        View = component as UIBuffShopView;
        View.OnClickBack = OnClickBack;
        ((RectTransform)View.layoutForBuff.transform).sizeDelta = new Vector2(0, 2876);
        // Rows are built once here, and every purchase rebuilds them all.
        UpdateAllBuff();
    }
    private void OnClickBack()
    {
        AudioController._instance.PlayMusic(5);

        View.Bg.DOColor(Color.clear, 0.4f);
        View.btn_Back.transform.DOLocalMoveY(-1600, 0.4f).SetEase(Ease.InBack);
        View.BuffShopPanel.DOLocalMoveY(2000, 0.4f).SetEase(Ease.InBack).OnComplete(() =>
       {
           View.Close();
       });
    }

    private void OnClickGetBuff(int index)
    {
        AudioController._instance.PlayMusic(5);

        // Without enough hearts, the need-more panel is shown with level -1 and nothing is spent.
        if (SaveData.Instance.Heart < DataManager.BuffDatas[index].Price)
        {
            
            UIManager.Instance.GetHandler<CeleNotificationViewHandler>().ShowNotification(CeleNotificationType.CelebrationNeedPop, -1);
            return;
        }
        UIManager.Instance.GetHandler<MapViewHandler>().UpdateHeart(DataManager.BuffDatas[index].Price, OperationMode.Subtract);
        // The buff is marked as owned before the rebuild so that its new row comes out in the
        // bought state.
        SaveData.Instance.GetBuffList[index] = true;
        UpdateAllBuff();
        UIManager.Instance.GetHandler<CeleNotificationViewHandler>().ShowNotification(CeleNotificationType.CelebrationGetBuff, index);
    }

    public void UpdateAllBuff()
    {
        for (int i = 0; i < View.layoutForBuff.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so the old rows still count during this
            // loop and GetChild(i) stays valid.
            Object.Destroy(View.layoutForBuff.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < GameDefines.DEFAULT_BUFF_COUNT; i++)
        {
            UpdateBuff(i);
        }
    }

    private void UpdateBuff(int index)
    {
        GameObject go = Object.Instantiate(View.BuffItem, View.layoutForBuff);
        // Row prefab layout: child 1 is the description text and child 2 is the buy button, which
        // holds the owned mark (0) and the price group (1).
        Text buffDec = go.transform.GetChild(1).GetComponent<Text>();
        Button getBuff = go.transform.GetChild(2).GetComponent<Button>();
        GameObject getBuffOk = getBuff.transform.GetChild(0).gameObject;
        GameObject getBuffReady = getBuff.transform.GetChild(1).gameObject;
        Text price = getBuffReady.transform.GetChild(0).GetComponent<Text>();

        BuffData data = DataManager.BuffDatas[index];
        buffDec.text = data.Description[SaveData.Instance.Language];

        if (!SaveData.Instance.GetBuffList[index])
        {
            getBuffOk.SetActive(false);
            price.text = data.Price.ToString();
            getBuff.onClick.AddListener(() =>
            {
                OnClickGetBuff(index);
            });
        }
        else
        {
            getBuff.interactable = false;
            getBuffReady.SetActive(false);
        }
    }
}
