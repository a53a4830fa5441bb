/*
 * Loads advertisement placement settings from a text resource, picks the ANDROID row, and drives
 * reward-video and interstitial ads through the advertisement SDK. The lazily created singleton
 * parses the table in its constructor, so m_CurrentAds is set before Init runs. Init then starts
 * the SDK and preloads pools of ad objects. The Show methods forward to PlayReward or
 * PlayIntersititial, which store a completion callback in shared fields and show the next ready
 * pooled ad by round-robin index. The nested listener classes reach back through Instance to run
 * or drop that callback when an ad closes, and to reload the slot just used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Wind.Advertisements;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class AdsManager
{
    /// <summary>
    /// Its last member serves as the default value of the int sceneIndex parameters below.
    /// </summary>
    enum enumType
    {
        不喜欢看广告,
        讲究看广告,
        对广告还能接收,
        经常看广告的,
        喜欢看广告的
    }

    /// <summary>
    /// Created on first access and kept for the program's lifetime; because the constructor loads
    /// the ad table, the first access reads the Data/Ads resource.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdsManager();
            }
            return _instance;
        }
    }
    static AdsManager _instance;
    /// <summary>
    /// All parsed data rows, one AdsData per table row after the header.
    /// </summary>
    List<AdsData> m_AdsList = new List<AdsData>();
    /// <summary>
    /// The first entry whose Type is ANDROID, or null if there is none; InitReward, PlayReward and
    /// their interstitial counterparts return early when it is null.
    /// </summary>
    public AdsData m_CurrentAds;
    /// <summary>
    /// Only one callback of each kind is held between a Play call and the matching OnAdClose, so a
    /// second Play call with a callback replaces the first, while a call passing null keeps the
    /// earlier one.
    /// </summary>
    Action RewardFinishAction;
    Action IntersititialFinishAction;
    public AdsManager()
    {
        LoadAdsData();
    }

    /// <summary>
    /// Must run before any Play call, since the pools it fills are what the play methods draw from.
    /// The consent and age flags are set before init is called. If no ANDROID row was found,
    /// m_CurrentAds is null and reading AppId throws.
    /// </summary>
    public void Init()
    {
        Advertisement.RequestPermissionIfNecessary();
        Advertisement.SetUserGDPRConsentStatus(Wind.Advertisements.ConsentStatus.WindConsentAccepted);
        Advertisement.SetIsAgeRestrictedUser(Wind.Advertisements.AgeRestrictedStatus.WindAgeRestrictedStatusYES);
        Advertisement.init(m_CurrentAds.AppId, m_CurrentAds.AppKey, true);
        InitReward();
        InitIntersititial();
    }

    /// <summary>
    /// Both ShowAD overloads and ShowADS take a scene argument but pass only the callback on, and
    /// each plays a reward video.
    /// </summary>
    public void ShowAD(String sceneIndex = null, Action action = null)
    {
        PlayReward(action);
    }

    public void ShowAD(int sceneIndex = (int)enumType.喜欢看广告的, Action action = null)
    {
        PlayReward(action);
    }
    /// <summary>
    /// Interstitial counterparts of ShowAD; here too only the callback is passed on.
    /// </summary>
    public void ShowIntersititialAd(int sceneIndex = (int)enumType.喜欢看广告的, Action action = null)
    {
        PlayIntersititial(action);
    }
    public void ShowIntersititialAd(String sceneIndex = null, Action action = null)
    {
        PlayIntersititial(action);
    }

    /// <summary>
    /// 显示广告
    /// </summary>
    public void ShowADS(string str, int sceneIndex = (int)enumType.喜欢看广告的, Action action = null)
    {
        PlayReward(action);
    }

    /// <summary>
    /// 加载广告数据
    /// </summary>
    void LoadAdsData()
    {
        // The resource text is a table whose rows are split on '#' and cells on ','. Empty pieces
        // are dropped, so an empty cell shifts later cells left instead of leaving a gap. A
        // missing resource makes textAsset null and the next line throws.
        TextAsset textAsset = Resources.Load<TextAsset>("Data/Ads");
        string[] rowTexts = textAsset.text.Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
        List<string[]> result = new List<string[]>();
        if (rowTexts.Length > 0)
        {
            for (int i = 0; i < rowTexts.Length; i++)
            {
                result.Add(rowTexts[i].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
            }

        }
        // Row 0 is the header, which Analysis uses to find the column groups; the remaining rows
        // become AdsData entries.
        m_AdsList = Analysis(result);
        m_CurrentAds = m_AdsList.Find(e => e.Type == PlatformType.ANDROID);
    }

    /// <summary>
    /// 解析广告数据
    /// </summary>
    /// <param name="rows"></param>
    /// <returns></returns>
    List<AdsData> Analysis(List<string[]> rows)
    {
        List<AdsData> datas = new List<AdsData>();
        // Starts at 1 to skip the header. int.Parse throws on a non-numeric ID, and Enum.Parse
        // throws if the platform text is not a PlatformType name.
        for (int i = 1; i < rows.Count; i++)
        {
            AdsData data = new AdsData();
            data.ID = int.Parse(rows[i][0]);
            data.Type = (PlatformType)Enum.Parse(typeof(PlatformType), rows[i][1]);
            data.AppId = rows[i][2];
            data.AppKey = rows[i][3];
            int column = 4;
            int firstColumn = 4;
            int idCount = 0;


            #region 视频广告
            // Example header ID,Type,AppId,AppKey,Reward,Reward,Inter,Native gives a reward run of
            // 2 (columns 4-5), an interstitial run of 1 (column 6) and a native run of 1 (column
            // 7). The header needs a non-matching cell after the reward and interstitial runs,
            // because these two loops do not check the column bound; only the native run may reach
            // the last column.
            while (Regex.IsMatch(rows[0][column], rows[0][firstColumn]))
            {
                idCount++;
                column++;
            }
            string[] rewardVideoAdIds = new string[idCount];
            for (int k = 0; k < rewardVideoAdIds.Length; k++)
            {
                rewardVideoAdIds[k] = rows[i][firstColumn + k];
            }
            data.RewardVideoAdId.AddRange(rewardVideoAdIds);
            #endregion

            #region 插屏
            // Offsets come from the counts already stored, so the interstitial run starts at 4
            // plus the reward count, and the native run starts after both.
            firstColumn = 4 + data.RewardVideoAdId.Count;
            column = 4 + data.RewardVideoAdId.Count;
            idCount = 0;
            while (Regex.IsMatch(rows[0][column], rows[0][firstColumn]))
            {
                idCount++;
                column++;
            }
            string[] intersititialAdIds = new string[idCount];
            for (int k = 0; k < intersititialAdIds.Length; k++)
            {
                intersititialAdIds[k] = rows[i][firstColumn + k];
            }
            data.IntersititialAdId.AddRange(intersititialAdIds);
            #endregion

            #region 原生
            firstColumn = 4 + data.RewardVideoAdId.Count + data.IntersititialAdId.Count;
            column = 4 + data.RewardVideoAdId.Count + data.IntersititialAdId.Count;
            idCount = 0;
            while (column < rows[0].Length && Regex.IsMatch(rows[0][column], rows[0][firstColumn]))
            {
                idCount++;
                column++;
            }
            string[] nativeAdIds = new string[idCount];
            for (int k = 0; k < nativeAdIds.Length; k++)
            {
                nativeAdIds[k] = rows[i][firstColumn + k];
            }
            data.NativeAdId.AddRange(nativeAdIds);
            #endregion
            datas.Add(data);
        }
        return datas;
    }

    #region 视频广告
    Dictionary<string, RewardVideoAd> m_Rewardict = new Dictionary<string, RewardVideoAd>();
    List<RewardVideoAd> m_RewarList = new List<RewardVideoAd>();
    /// <summary>
    /// 初始化视频
    /// </summary>
    public void InitReward()
    {
        // Each call adds six ads, with ids picked at random, so the pool may hold the same
        // placement more than once and may miss some placements.
        if (m_CurrentAds == null || m_CurrentAds.RewardVideoAdId.Count == 0) return;
        for (int i = 0; i < 6; i++)
        {
            loadRewardAction(m_CurrentAds.RewardVideoAdId[Random.Range(0, m_CurrentAds.RewardVideoAdId.Count)]);
            Debug.Log(m_CurrentAds);
        }
    }

    /// <summary>
    /// Shows the ad at m_CurrentRewardIndex or the next ready one. When no reward ids are
    /// configured it returns before storing the callback, so the callback never runs.
    /// </summary>
    public void PlayReward(Action callBack = null)
    {
        if (m_CurrentAds == null || m_CurrentAds.RewardVideoAdId.Count == 0)
        {
            return;
        }

        if (callBack != null)
        {
            RewardFinishAction = callBack;
        }

        playRewardAction(m_CurrentRewardIndex);
    }
    /// <summary>
    /// 释放
    /// </summary>
    public void DisposeReward()
    {
        if (m_CurrentAds == null || m_CurrentAds.RewardVideoAdId.Count == 0) return;
        if (m_Rewardict == null || m_Rewardict.Count == 0)
        {
            return;
        }
        for (int i = 0; i < m_CurrentAds.RewardVideoAdId.Count; i++)
        {
            m_Rewardict.Remove(m_CurrentAds.RewardVideoAdId[i]);
        }
    }

    private class RewardVideoAdListener : IRewardVideoAdListener
    {

        public void OnAdClick(RewardVideoAd ad)
        {
        }

        public void OnAdClose(RewardVideoAd ad, RewardInfo info)
        {
            //奖励领取（看完才给，用过即清）
            if (Instance.RewardFinishAction != null && info.IsCompletedView)
            {
                Instance.RewardFinishAction();
            }
            Instance.RewardFinishAction = null;
            Instance.RefreshReward();
        }
        public void OnAdShow(RewardVideoAd ad)
        {
        }
        public void OnError(RewardVideoAd ad, Error error)
        {
        }
        public void OnRewardVideoAdLoad(RewardVideoAd ad)
        {
        }
        public void OnSkippedVideo(RewardVideoAd ad)
        {
        }
        public void OnVideoComplete(RewardVideoAd ad)
        {
        }
        public void OnVideoError(RewardVideoAd ad, Error error)
        {
        }
    }

    int m_CurrentRewardIndex;
    /// <summary>
    /// Each pooled ad gets its own listener instance, but all listeners act on the singleton's
    /// shared fields, so the stored callback goes to whichever ad closes next.
    /// </summary>
    void loadRewardAction(string id)
    {
        Request request = new Request()
        {
            PlacementId = id,
            UserId = "unity_user_1"
        };
        RewardVideoAd rewardVideoAd = new RewardVideoAd(request);
        rewardVideoAd.SetRewardAdListener(new RewardVideoAdListener());
        rewardVideoAd.LoadRewardVideoAd();
        m_RewarList.Add(rewardVideoAd);
    }

    /// <summary>
    /// Makes at most one round-robin pass over the pool. The index wraps to 0 when it reaches the
    /// count, a not-ready ad is asked to load and skipped, and the first ready ad is shown with the
    /// index then moved past it. Example with 6 ads and index 4, where ad 4 is not ready and ad 5
    /// is: ad 4 reloads, ad 5 shows, and the index becomes 6, which the next call wraps to 0.
    /// </summary>
    void playRewardAction(int id)
    {
        if (m_RewarList.Count > 0)
        {
            for (int i = 0; i < m_RewarList.Count; i++)
            {
                if (m_CurrentRewardIndex >= m_RewarList.Count)
                    m_CurrentRewardIndex = 0;
                RewardVideoAd rewardVideoAd = m_RewarList[m_CurrentRewardIndex];
                Debug.Log("ready: " + rewardVideoAd.Ready());
                if (rewardVideoAd.Ready())
                {
                    rewardVideoAd.ShowRewardVideoAd();
                    Instance.m_CurrentRewardIndex += 1;
                    break;
                }
                else
                {
                    rewardVideoAd.LoadRewardVideoAd();
                    Instance.m_CurrentRewardIndex += 1;
                }
            }
        }
    }

    /// <summary>
    /// Reloads the ad at index-1, the slot shown last. With index 6 after ad 5 was shown in a pool
    /// of 6, the check 5 &lt; 6 passes and ad 5 reloads; at index 0 the second check prevents
    /// reading slot -1.
    /// </summary>
    void RefreshReward()
    {
        if (m_CurrentRewardIndex - 1 < m_RewarList.Count)
        {
            if (m_CurrentRewardIndex > 0)
            {
                m_RewarList[m_CurrentRewardIndex - 1].LoadRewardVideoAd();
            }
        }
    }
    #endregion

    #region 插屏广告

    /// <summary>
    /// 初始化插屏
    /// </summary>
    public void InitIntersititial()
    {
        // Eight loads with random ids, following the same scheme as InitReward.
        if (m_CurrentAds == null || m_CurrentAds.IntersititialAdId.Count == 0) return;
        for (int i = 0; i < 8; i++)
        {
            loadIntersititialAction(m_CurrentAds.IntersititialAdId[Random.Range(0, m_CurrentAds.IntersititialAdId.Count)]);
        }
    }

    /// <summary>
    /// Unlike PlayReward, this adds one to the index after playIntersititialAction returns, because
    /// that method does not move the index when it shows an ad; the next call therefore starts at
    /// the following slot.
    /// </summary>
    public void PlayIntersititial(Action callBack = null)
    {
        if (m_CurrentAds == null || m_CurrentAds.IntersititialAdId.Count == 0)
        {
            return;
        }

        if (callBack != null)
        {
            IntersititialFinishAction = callBack;
        }
        Debug.Log(m_CurrentAds);
        playIntersititialAction(m_CurrentIntersititialIndex);
        m_CurrentIntersititialIndex += 1;
    }
    /// <summary>
    /// 释放
    /// </summary>
    public void DisposeIntersititial()
    {
        if (m_CurrentAds == null || m_CurrentAds.IntersititialAdId.Count == 0) return;
        if (m_Intersititialdict == null || m_Intersititialdict.Count == 0)
        {
            return;
        }
        for (int i = 0; i < m_CurrentAds.IntersititialAdId.Count; i++)
        {
            m_Intersititialdict[m_CurrentAds.IntersititialAdId[i]] = null;
        }
    }

    private class IntersititialAdListener : IIntersititialAdListener
    {

        public void OnAdClick(IntersititialAd ad)
        {
        }

        public void OnAdClose(IntersititialAd ad)
        {
            // The callback runs only if IsIntersFinish is still true, that is, if no
            // OnSkippedVideo has fired since the last completion or close. The flag is then reset
            // to true for the next ad, and the callback is cleared either way.
            if (Instance.IntersititialFinishAction != null)
            {
                if (Instance.IsIntersFinish)
                {
                    Instance.IntersititialFinishAction();
                }
            }
            Instance.IntersititialFinishAction = null;
            Instance.IsIntersFinish = true;
            Instance.RefreshIntersititial();
        }
        public void OnAdShow(IntersititialAd ad)
        {
        }
        public void OnError(IntersititialAd ad, Error error)
        {
        }
        public void OnIntersititialAdLoad(IntersititialAd ad)
        {
        }
        public void OnSkippedVideo(IntersititialAd ad)
        {
            Instance.IsIntersFinish = false;
        }

        public void OnVideoComplete(IntersititialAd ad)
        {
            Instance.IsIntersFinish = true;
        }
        public void OnVideoError(IntersititialAd ad, Error error)
        {
            // Moves the shared index on by one, so the next play starts past this slot.
            Instance.m_CurrentIntersititialIndex += 1;
        }
    }
    /// <summary>
    /// Starts true, so an interstitial that never reports a skip or a completion still counts as
    /// finished.
    /// </summary>
    bool IsIntersFinish = true;
    Dictionary<string, IntersititialAd> m_Intersititialdict = new Dictionary<string, IntersititialAd>();
    List<IntersititialAd> m_IntersititialList = new List<IntersititialAd>();
    int m_CurrentIntersititialIndex;
    void loadIntersititialAction(string id)
    {
        Request request = new Request()
        {
            PlacementId = id,
            UserId = "unity_user_1"
        };
        IntersititialAd intersititialAd = new IntersititialAd(request);
        intersititialAd.SetIntersititialAdListener(new IntersititialAdListener());
        intersititialAd.LoadIntersititialAd();
        m_IntersititialList.Add(intersititialAd);
    }
    /// <summary>
    /// Same round-robin pass as playRewardAction, except that showing a ready ad leaves the index
    /// unchanged; PlayIntersititial advances it afterwards.
    /// </summary>
    void playIntersititialAction(int id)
    {
        if (m_IntersititialList.Count > 0)
        {
            for (int i = 0; i < m_IntersititialList.Count; i++)
            {
                if (m_CurrentIntersititialIndex >= m_IntersititialList.Count)
                    m_CurrentIntersititialIndex = 0;
                IntersititialAd intersititialAd = m_IntersititialList[m_CurrentIntersititialIndex];
                Debug.Log("ready: " + intersititialAd.Ready());
                if (intersititialAd.Ready())
                {
                    intersititialAd.ShowIntersititialAd();
                    break;
                }
                else
                {
                    intersititialAd.LoadIntersititialAd();
                    Instance.m_CurrentIntersititialIndex += 1;
                }
            }
        }
    }
    /// <summary>
    /// Because PlayIntersititial has already advanced the index, index-1 is the ad just shown,
    /// unless OnVideoError has moved the index since.
    /// </summary>
    void RefreshIntersititial()
    {
        if (m_CurrentIntersititialIndex - 1 < m_IntersititialList.Count)
        {
            if (m_CurrentIntersititialIndex > 0)
            {
                m_IntersititialList[m_CurrentIntersititialIndex - 1].LoadIntersititialAd();
            }
        }
    }
    #endregion
}
