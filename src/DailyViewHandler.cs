/*
 * Tracks a weekly reward of seven gold slots. UpdateAllDailyInfo clears every slot when the last
 * claim came before this week's Sunday, resets the per-day count on a new date, and refreshes the
 * texts and the claim button. OnClickGet shows an ad, and its callback marks today's slot, stamps
 * the claim time, pays DailyGold, and refreshes both this view and the main view's badge.
 */
using System;

/// <summary>
/// 每日金币：一周7天，每天看一次广告领取当天的金币（最高等级猫咪1小时的收益）
/// </summary>
public class DailyViewHandler : UIHandler
{
    public UIDailyView View;

    public DailyViewHandler(UIBase component) : base(component)
    {
        View = component as UIDailyView;
        View.OnClickGet = OnClickGet;
        View.OnClickClose = OnClickClose;
        // 开局即更新（GameManager.Start显示并关闭本界面），跨日、跨周后主界面的红点才对
        UpdateAllDailyInfo();
    }

    Number DailyGold
    {
        // Takes Reward times 3600. MaxEmployeeLevel counts from 1, so level 1 reads
        // EmployeeDatas[0].
        get { return SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel - 1].Reward * 3600; }
    }

    public void UpdateAllDailyInfo()
    {
        SaveData data = SaveData.Instance;
        DateTime today = DateTime.Today;
        // Example: on a Wednesday DayOfWeek is 3, so AddDays(-3) gives Sunday midnight, and a
        // claim made on the previous Saturday clears all seven slots.
        data.CurrentWeek = today.DayOfWeek;
        // 上次领取在本周（周日开始）之前：7天重新开始
        if (data.LastGetDairyTime < today.AddDays(-(int)today.DayOfWeek))
        {
            for (int i = 0; i < data.HasGetDailyGold.Count; i++)
            {
                data.HasGetDailyGold[i] = false;
            }
        }
        // GetDairyCount只记当天的领取次数
        if (data.LastGetDairyTime.Date != today)
        {
            data.GetDairyCount = 0;
        }
        for (int i = 0; i < 7; i++)
        {
            View.text_DailyGolds[i].text = DailyGold.ToString();
            View.go_DailyGots[i].SetActive(data.HasGetDailyGold[i]);
        }
        // The slot index follows DayOfWeek, from Sunday 0 to Saturday 6.
        View.btn_Get.interactable = !data.HasGetDailyGold[(int)data.CurrentWeek];
    }

    private void OnClickGet()
    {
        AudioController._instance.PlayMusic(5);
        AdsManager.Instance.ShowAD(1, delegate
        {
            GameManager.Instance.i++;
            SaveData data = SaveData.Instance;
            data.HasGetDailyGold[(int)data.CurrentWeek] = true;
            data.LastGetDairyDay = (int)data.CurrentWeek;
            data.LastGetDairyTime = DateTime.Now;
            data.GetDairyCount++;
            UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(DailyGold, OperationMode.Add, -1);
            UIManager.Instance.GetHandler<MainGameViewHandler>().UpdateDailyMessage();
            UpdateAllDailyInfo();
        });
    }

    private void OnClickClose()
    {
        AudioController._instance.PlayMusic(5);
        View.Close();
    }
}
