/*
 * Runs the main game screen. Awake loads the grid prefab and the board and menu sprites, then
 * builds WorkPlaces and WorkPeoples from each building's children. Start wires every button to a
 * callback field, and each click invokes whatever delegate is set at that moment. Update counts
 * down six reward timers, pays 888888 gold one second after each one expires, raises the saved
 * invite count, and resets the speed-up ad once SpeedUpTotalTime reaches zero. Coroutines drive a
 * 24-hour rank cycle and a 4-hour express wait, both measured from start times kept in SaveData so
 * they resume after a restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏主界面脚本
/// </summary>
public class UIMainGameView : UIBase
{
    #region 回调（由MainGameViewHandler赋值）
    /// <summary>
    /// Each button calls the field stored at click time, so an unassigned callback throws
    /// NullReferenceException only when its button is pressed.
    /// </summary>
    public OrderCallback OnClickAd, OnClickAd1, OnClickOffice, OnClickHire, OnClickBuy, OnClickMoney, OnClickMenu, OnClickEnter;
    public OrderCallback OnClickRead, OnClickBack1, OnClickRandom, OnClickCloseRandom;
    public OrderCallback OnClickBuilding01, OnClickBuilding02, OnClickBuilding03, OnClickBuilding04, OnClickBuilding05;
    public OrderCallback OnClickCollect_01, OnClickCollect_02, OnClickCollect_03, OnClickCollect_04, OnClickCollect_05;
    public OrderCallback OnClickBack_01, OnClickBack_02, OnClickBack_03, OnClickBack_04, OnClickBack_05;
    public OrderCallback OnClickDailyReward, OnClickSetting, OnClickRoulette, OnClickTopTen, OnClickProfile, OnClickAchievement, OnClickArchives, OnClickTopUp, OnClickShare, OnClickTask, OnClickPvp;
    public OrderCallback OnClickEvaluate, OnClickGoEvaluate, OnClickCloseEvaluate;
    public OrderCallback OnClickInvite, OnClickConversion, OnClickCloseInvite, OnClickCloseInvite1, OnClickCloseCountDownPanel;
    public OrderCallback OnClickOpenRank, OnClickCloseRank, OnClickRank, OnClickRankReward, OnClickRankAd;
    public OrderCallback OnClickExpress, OnClickExpressAd, OnClickCloseExpress, OnClickSpeedExpress;
    public OrderCallback OnClickTxtButton1, OnClickTxtButton2, OnClickTxtButton3, OnClickCloseTxt;
    public OrderCallback OnClickOpenLengendPanel, OnClickCloseLegendPanel, OnClickConversionLegend, OnClickGoweixin;
    public OrderCallback OnClickDouYin, OnClickVideo, OnClickCloseDouyin, OnClickCloseVideo, OnClickConversion_Douyin, OnClickConversion_Video;
    public OrderCallback OnClickConversion_KuaiShou, OnClickConversion_Tecent, OnClickConversion_AiQiYi, OnClickConversion_YouKu, OnClickConversion_YouTube;
    public OrderCallback OnClickAutomatic, OnClickCloseAutomatic, OnClickAdAutomatic;
    public OrderCallback OnClickOpenMoreGame, OnClickCloseMoreGame, OnClickChengLong, OnClickDouLuo, OnClickEvoluation, OnClickPulverizer, OnClickPocketTrip, OnClickSmall, OnClickEmperor, OnClickThrough, OnClickMyEmpire;
    public OrderCallback OnClickGoWeiXin, OnClickGoWeChat, OnClickGoWeiBo, OnClickGoWeiBo1, OnClickGoWeiBo2;
    #endregion

    #region 按钮
    /// <summary>
    /// Each of these is wired once in Start, and a field left unassigned in the inspector makes
    /// Start throw.
    /// </summary>
    public Button btn_Ad, btn_Ad1, btn_Office, btn_Hire, btn_Buy, btn_Money, btn_Enter, btn_Read, btn_Back1, btn_Randombtn, btn_CloseRandom;
    /// <summary>
    /// btn_Menu is a GameObject, so Start fetches its Button component.
    /// </summary>
    public GameObject btn_Menu;
    public GameObject btn_Building_01, btn_Building_02, btn_Building_03, btn_Building_04, btn_Building_05;
    public Button btn_Collect_01, btn_Collect_02, btn_Collect_03, btn_Collect_04, btn_Collect_05;
    public Button btn_Back_01, btn_Back_02, btn_Back_03, btn_Back_04, btn_Back_05;
    public Button btn_DailyReward, btn_Setting, btn_Roulette, btn_TopTen, btn_Profile, btn_Achievement, btn_Archives, btn_TopUp, btn_Share, btn_Task, btn_Pvp;
    public GameObject ButtonEvaluate;
    public Button btn_GoEvaluate, btn_CloseEvaluate;
    public Button btn_Invite, btn_Conversion, btn_CloseInvite, btn_CloseInvite1, btn_CloseCountDownPanel;
    public Button btn_OpenRank, btn_CloseRank, btn_Rank, btn_RankReward, btn_RankAd;
    public Button btn_Express, btn_ExpressAd, btn_CloseExpress, btn_SpeedExpress;
    public Button btn_TxtButton1, btn_TxtButton2, btn_TxtButton3, btn_CloseTxtButton;
    public Button btn_OpenLengendPanel, btn_CloseLegendPanel, btn_ConversionLegend, btn_Goweixin;
    public Button btn_DouYin, btn_Video, btn_CloseDouyin, btn_CloseVideo, btn_ConversionDouyin, btn_ConversionVideo;
    public Button btn_ConversionKuaiShou, btn_ConversionTecent, btn_ConversionAiQiYi, btn_ConversionYouKu, btn_ConversionYouTube;
    public Button btn_Automatic, btn_CloseAutomatic, btn_AdAutomatic;
    public Button btn_OpenMoreGame, btn_CloseMoreGame, btn_ChengLong, btn_DouLuo, btn_Evoluation, btn_Pulverizer, btn_PocketTrip, btn_Small, btn_Emperor, btn_Through, btn_MyEmpire;
    public Button btn_GoWeiXin, btn_GoWeChat, btn_GoWeiBo, btn_GoWeiBo1, btn_GoWeiBo2;
    #endregion

    #region 面板
    public GameObject MenuPanel, panelRead, panelRandom, AutomaticPanel, CountDownPanel, EvaluatePanel, InvitePanel, RankPanel, RankRewardPanel;
    public GameObject expressPanel, LegendPanel, DouYinPanel, VideoPanel, MoreGamePanel, TxtDes1, TxtDes3, ProfileView;
    public GameObject go_Mask_01, go_Mask_02, go_Mask_03, go_Mask_04, go_Mask_05;
    public GameObject go_DailyMessage, go_SettingMessage, arrow_Hire, speedAd, inputLegend, FireworkContainer;
    public GameObject[] LeadSteps;//新手引导步骤
    #endregion

    #region 建筑与猫咪格子
    /// <summary>
    /// Each entry needs children named WorkPlace1 to WorkPlace3 and WorkPeople1 to WorkPeople3, or
    /// Awake throws.
    /// </summary>
    public GameObject[] btn_Buildings;//每个建筑的工位父物体
    public GameObject[] Building_Clocks;
    public GameObject[] Building_Lights;
    public List<Image> progressBars;
    /// <summary>
    /// Built in Awake at runtime rather than stored with the scene.
    /// </summary>
    [NonSerialized]
    public GameObject[][] WorkPlaces;//[建筑][工位]，btn_Buildings[i]下的WorkPlace1-3
    [NonSerialized]
    public GameObject[][] WorkPeoples;//[建筑][工位]，btn_Buildings[i]下的WorkPeople1-3
    public GameObject Grid;
    public Transform GridContent;
    public Transform ItemContent;
    public Transform GoldContent;
    public Transform GoldEndPos;
    /// <summary>
    /// Indices 0 to 2 hold Wood1 to Wood3 after Awake.
    /// </summary>
    public Sprite[] sprite;//格子木板
    public Sprite[] sprite111;//菜单按钮 0：展开 1：收起
    #endregion

    #region 文字与进度
    public Text text_MoneyText_All;
    public Text[] text_MoneyTexts;
    public Text[] text_MoneyText_Gathers;
    public Text text_MoneyText_Gather_01, text_MoneyText_Gather_02, text_MoneyText_Gather_03, text_MoneyText_Gather_04, text_MoneyText_Gather_05;
    public Text Text_Lv, text_AdTime, Txt_SpeedNumber, txt_AutomaticNumber;
    public Text text_InviteNumber, text_MaxInviteNumber;
    public Text text_RankTime, text_ExpressTime;
    public Slider slider_Lv, slider_Hire, slider_Level, slider_Invite;
    public Image img;
    public Transform transform_Invite;
    public GameObject InviteGrid;
    #endregion

    #region 计时
    //填写账号后3小时到账的奖励：time/conin抖音与影视，time1-5/conin1-5快手、腾讯、爱奇艺、优酷、YouTube
    public float time, time1, time2, time3, time4, time5;
    /// <summary>
    /// Each flag pairs with the timer that has the same suffix: conin with time, conin1 with time1,
    /// and so on.
    /// </summary>
    public bool conin, conin1, conin2, conin3, conin4, conin5;
    public bool countbool;//邀请码填写后time到时邀请人数+1
    public bool Lengendbool;//传说兑换码兑换成功
    /// <summary>
    /// Subtracted from the 14400-second wait in WaitExpressAsync, and reset to 0 both by
    /// OnExpressStart and when the wait ends.
    /// </summary>
    public float timeReduce1 = 0;//看广告减少的快递等待时间
    /// <summary>
    /// 86400 s is 24 h, so just after a round starts the rank text reads 23:59:59.
    /// </summary>
    private const float RankTime = 86400;//排名奖励周期
    /// <summary>
    /// 14400 s is 4 h. With timeReduce1 at 600 the wait becomes 13800 s, shown as 3:50:0.
    /// </summary>
    private const float ExpressTime = 14400;//快递等待时间
    /// <summary>
    /// Being private, it is used only by InitCelebration2 to work out how much speed-up time
    /// survives a restart.
    /// </summary>
    private const float SpeedTime = 600;//一次加速广告的时长
    #endregion

    public new void Awake()
    {
        // This Awake hides UIBase.Awake with new, so base.Awake must be called explicitly or the
        // base setup is skipped.
        base.Awake();
        // Loaded here, so Grid, sprite and sprite111 hold Resources assets once Awake has run,
        // whatever the inspector held.
        Grid = Resources.Load<GameObject>("Prefabs/UI/Grid");
        sprite = new Sprite[] { Resources.Load<Sprite>("Sprites/Wood1"), Resources.Load<Sprite>("Sprites/Wood2"), Resources.Load<Sprite>("Sprites/Wood3") };
        sprite111 = new Sprite[] { Resources.Load<Sprite>("Sprites/MenuOpen"), Resources.Load<Sprite>("Sprites/MenuClose") };
        // One row per building with three slots each, so the row count follows btn_Buildings as
        // set in the inspector.
        WorkPlaces = new GameObject[btn_Buildings.Length][];
        WorkPeoples = new GameObject[btn_Buildings.Length][];
        for (int i = 0; i < btn_Buildings.Length; i++)
        {
            WorkPlaces[i] = new GameObject[3];
            WorkPeoples[i] = new GameObject[3];
            for (int j = 0; j < 3; j++)
            {
                // Uses j + 1 because the child names are numbered from 1: j = 0 finds WorkPlace1.
                WorkPlaces[i][j] = btn_Buildings[i].transform.Find("WorkPlace" + (j + 1)).gameObject;
                WorkPeoples[i][j] = btn_Buildings[i].transform.Find("WorkPeople" + (j + 1)).gameObject;
            }
        }
    }

    public void Start()
    {
        // Each lambda reads the callback field when it runs rather than capturing its value now,
        // so callbacks can be assigned after Start.
        btn_Ad1.onClick.AddListener(() => { OnClickAd1(); });
        btn_Ad.onClick.AddListener(() => { OnClickAd(); });
        btn_Office.onClick.AddListener(() => { OnClickOffice(); });
        btn_Hire.onClick.AddListener(() => { OnClickHire(); });
        btn_Buy.onClick.AddListener(() => { OnClickBuy(); });
        btn_SpeedExpress.onClick.AddListener(() => { OnClickSpeedExpress(); });
        // btn_Menu and the building objects are GameObjects, so their Button is fetched here.
        btn_Menu.GetComponent<Button>().onClick.AddListener(() => { OnClickMenu(); });
        btn_Read.onClick.AddListener(() => { OnClickRead(); });
        btn_Randombtn.onClick.AddListener(() => { OnClickRandom(); });
        btn_Money.onClick.AddListener(() => { OnClickMoney(); });
        btn_Back1.onClick.AddListener(() => { OnClickBack1(); });
        btn_Enter.onClick.AddListener(() => { OnClickEnter(); });
        btn_Building_01.GetComponent<Button>().onClick.AddListener(() => { OnClickBuilding01(); });
        btn_Building_02.GetComponent<Button>().onClick.AddListener(() => { OnClickBuilding02(); });
        btn_Building_03.GetComponent<Button>().onClick.AddListener(() => { OnClickBuilding03(); });
        btn_Building_04.GetComponent<Button>().onClick.AddListener(() => { OnClickBuilding04(); });
        btn_Building_05.GetComponent<Button>().onClick.AddListener(() => { OnClickBuilding05(); });
        btn_Collect_01.onClick.AddListener(() => { OnClickCollect_01(); });
        btn_Collect_02.onClick.AddListener(() => { OnClickCollect_02(); });
        btn_Collect_03.onClick.AddListener(() => { OnClickCollect_03(); });
        btn_Collect_04.onClick.AddListener(() => { OnClickCollect_04(); });
        btn_Collect_05.onClick.AddListener(() => { OnClickCollect_05(); });
        btn_Back_01.onClick.AddListener(() => { OnClickBack_01(); });
        btn_Back_02.onClick.AddListener(() => { OnClickBack_02(); });
        btn_Back_03.onClick.AddListener(() => { OnClickBack_03(); });
        btn_Back_04.onClick.AddListener(() => { OnClickBack_04(); });
        btn_Back_05.onClick.AddListener(() => { OnClickBack_05(); });
        btn_DailyReward.onClick.AddListener(() => { OnClickDailyReward(); });
        btn_Setting.onClick.AddListener(() => { OnClickSetting(); });
        btn_Roulette.onClick.AddListener(() => { OnClickRoulette(); });
        btn_TopTen.onClick.AddListener(() => { OnClickTopTen(); });
        btn_Profile.onClick.AddListener(() => { OnClickProfile(); });
        btn_Achievement.onClick.AddListener(() => { OnClickAchievement(); });
        btn_Archives.onClick.AddListener(() => { OnClickArchives(); });
        btn_TopUp.onClick.AddListener(() => { OnClickTopUp(); });
        btn_Share.onClick.AddListener(() => { OnClickShare(); });
        btn_Task.onClick.AddListener(() => { OnClickTask(); });
        btn_CloseCountDownPanel.onClick.AddListener(() => { OnClickCloseCountDownPanel(); });
        ButtonEvaluate.GetComponent<Button>().onClick.AddListener(() => { OnClickEvaluate(); });
        btn_GoEvaluate.onClick.AddListener(() => { OnClickGoEvaluate(); });
        btn_CloseEvaluate.onClick.AddListener(() => { OnClickCloseEvaluate(); });
        btn_GoWeiXin.onClick.AddListener(() => { OnClickGoWeiXin(); });
        btn_Conversion.onClick.AddListener(() => { OnClickConversion(); });
        btn_CloseInvite.onClick.AddListener(() => { OnClickCloseInvite(); });
        btn_Invite.onClick.AddListener(() => { OnClickInvite(); });
        btn_OpenRank.onClick.AddListener(() => { OnClickOpenRank(); });
        btn_CloseRank.onClick.AddListener(() => { OnClickCloseRank(); });
        btn_Rank.onClick.AddListener(() => { OnClickRank(); });
        btn_RankReward.onClick.AddListener(() => { OnClickRankReward(); });
        btn_RankAd.onClick.AddListener(() => { OnClickRankAd(); });
        btn_ExpressAd.onClick.AddListener(() => { OnClickExpressAd(); });
        btn_CloseExpress.onClick.AddListener(() => { OnClickCloseExpress(); });
        btn_TxtButton1.onClick.AddListener(() => { OnClickTxtButton1(); });
        btn_TxtButton2.onClick.AddListener(() => { OnClickTxtButton2(); });
        btn_TxtButton3.onClick.AddListener(() => { OnClickTxtButton3(); });
        btn_CloseTxtButton.onClick.AddListener(() => { OnClickCloseTxt(); });
        btn_CloseLegendPanel.onClick.AddListener(() => { OnClickCloseLegendPanel(); });
        btn_Goweixin.onClick.AddListener(() => { OnClickGoweixin(); });
        btn_ConversionLegend.onClick.AddListener(() => { OnClickConversionLegend(); });
        btn_OpenLengendPanel.onClick.AddListener(() => { OnClickOpenLengendPanel(); });
        btn_CloseRandom.onClick.AddListener(() => { OnClickCloseRandom(); });
        btn_DouYin.onClick.AddListener(() => { OnClickDouYin(); });
        btn_Video.onClick.AddListener(() => { OnClickVideo(); });
        btn_ConversionDouyin.onClick.AddListener(() => { OnClickConversion_Douyin(); });
        btn_ConversionVideo.onClick.AddListener(() => { OnClickConversion_Video(); });
        btn_ConversionKuaiShou.onClick.AddListener(() => { OnClickConversion_KuaiShou(); });
        btn_ConversionTecent.onClick.AddListener(() => { OnClickConversion_Tecent(); });
        btn_ConversionAiQiYi.onClick.AddListener(() => { OnClickConversion_AiQiYi(); });
        btn_ConversionYouKu.onClick.AddListener(() => { OnClickConversion_YouKu(); });
        btn_ConversionYouTube.onClick.AddListener(() => { OnClickConversion_YouTube(); });
        btn_CloseDouyin.onClick.AddListener(() => { OnClickCloseDouyin(); });
        btn_CloseVideo.onClick.AddListener(() => { OnClickCloseVideo(); });
        btn_Automatic.onClick.AddListener(() => { OnClickAutomatic(); });
        btn_CloseAutomatic.onClick.AddListener(() => { OnClickCloseAutomatic(); });
        btn_AdAutomatic.onClick.AddListener(() => { OnClickAdAutomatic(); });
        btn_GoWeChat.onClick.AddListener(() => { OnClickGoWeChat(); });
        // The express click runs the callback first, then OnExpressStart locks the button and
        // restarts the 4-hour wait.
        btn_Express.onClick.AddListener(() => { OnClickExpress(); OnExpressStart(); });
        btn_Pvp.onClick.AddListener(() => { OnClickPvp(); });
        btn_ChengLong.onClick.AddListener(() => { OnClickChengLong(); });
        btn_DouLuo.onClick.AddListener(() => { OnClickDouLuo(); });
        btn_Evoluation.onClick.AddListener(() => { OnClickEvoluation(); });
        btn_Pulverizer.onClick.AddListener(() => { OnClickPulverizer(); });
        btn_PocketTrip.onClick.AddListener(() => { OnClickPocketTrip(); });
        btn_Small.onClick.AddListener(() => { OnClickSmall(); });
        btn_Emperor.onClick.AddListener(() => { OnClickEmperor(); });
        btn_Through.onClick.AddListener(() => { OnClickThrough(); });
        btn_MyEmpire.onClick.AddListener(() => { OnClickMyEmpire(); });
        btn_CloseMoreGame.onClick.AddListener(() => { OnClickCloseMoreGame(); });
        btn_OpenMoreGame.onClick.AddListener(() => { OnClickOpenMoreGame(); });
        btn_CloseInvite1.onClick.AddListener(() => { OnClickCloseInvite1(); });
        btn_GoWeiBo.onClick.AddListener(() => { OnClickGoWeiBo(); });
        btn_GoWeiBo1.onClick.AddListener(() => { OnClickGoWeiBo1(); });
        btn_GoWeiBo2.onClick.AddListener(() => { OnClickGoWeiBo2(); });
    }

    public void Update()
    {
        // All six timers keep falling below zero every frame; only the conin flags decide whether
        // a payout fires.
        time -= UnityEngine.Time.deltaTime;
        time1 -= UnityEngine.Time.deltaTime;
        time2 -= UnityEngine.Time.deltaTime;
        time3 -= UnityEngine.Time.deltaTime;
        time4 -= UnityEngine.Time.deltaTime;
        time5 -= UnityEngine.Time.deltaTime;
        // Example: with time at 10800 and conin true, about 10800 s of frames later time crosses
        // 0, CountDown starts once, and conin clears.
        if (time <= 0f && conin)
        {
            StartCoroutine(CountDown());
            // Cleared in the same frame, so the coroutine starts only once even though time stays
            // below zero.
            conin = false;
        }
        if (time1 <= 0f && conin1)
        {
            StartCoroutine(CountDown());
            conin1 = false;
        }
        if (time2 <= 0f && conin2)
        {
            StartCoroutine(CountDown());
            conin2 = false;
        }
        if (time3 <= 0f && conin3)
        {
            StartCoroutine(CountDown());
            conin3 = false;
        }
        if (time4 <= 0f && conin4)
        {
            StartCoroutine(CountDown());
            conin4 = false;
        }
        if (time5 <= 0f && conin5)
        {
            StartCoroutine(CountDown());
            conin5 = false;
        }
        // Shares time with the first reward timer, and countbool is cleared first so the invite
        // count rises once.
        if (time <= 0f && countbool)
        {
            countbool = false;
            // Example: a saved count of 4 becomes 5, and the slider is set to 5 / 50 = 0.1.
            int inviteCount = PlayerPrefs.GetInt("numinvite") + 1;
            PlayerPrefs.SetInt("numinvite", inviteCount);
            text_InviteNumber.text = inviteCount.ToString();
            slider_Invite.value = inviteCount / 50f;
        }
        // Lengendbool acts as a one-frame signal: the next Update hides the legend panel and
        // clears the flag.
        if (Lengendbool)
        {
            Lengendbool = false;
            LegendPanel.SetActive(false);
        }
        //加速结束（GameManager把SpeedUpTotalTime归零）
        if (SaveData.Instance.adType != AdType.Ready && SaveData.Instance.SpeedUpTotalTime == 0)
        {
            // Setting Ready first stops this branch from running again on later frames; the
            // Animators and SpeedAdBool go back to their idle state.
            SaveData.Instance.adType = AdType.Ready;
            speedAd.GetComponent<Animator>().SetBool("SpeedAdBool", false);
            btn_Ad.GetComponent<Animator>().enabled = true;
            btn_Ad1.GetComponent<Animator>().enabled = true;
        }
    }

    IEnumerator CountDown()
    {
        // Waits one second before paying, and each expired timer starts its own coroutine, so two
        // timers expiring together pay twice.
        yield return new WaitForSeconds(1);
        // Pays a fixed 888888 gold through MainGameViewHandler.UpdateMoney.
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(new Number("888888"), OperationMode.Add, -1);
    }

    /// <summary>
    /// 看完加速广告：关闭广告按钮的提示动画，加速结束前两个广告按钮不可点，记录加速开始时间
    /// </summary>
    public void CloseAnimator()
    {
        // Update re-enables both Animators once the speed-up ends.
        btn_Ad.GetComponent<Animator>().enabled = false;
        btn_Ad1.GetComponent<Animator>().enabled = false;
        btn_Ad.interactable = false;
        btn_Ad1.interactable = false;
        // InitCelebration2 measures the remaining speed-up against this time after a restart.
        SaveData.Instance.SpeedStartTime = DateTime.Now;
        // Ona arms the Update check that ends the speed-up when SpeedUpTotalTime reaches 0.
        SaveData.Instance.adType = AdType.Ona;
    }

    /// <summary>
    /// 初始化排名状态：Ready开始新一轮，否则从RankStartTime继续倒计时
    /// </summary>
    public void InitCelebration(int state)
    {
        // state is the saved RankType cast to int; Ona resumes from RankStartTime, so time that
        // passed while the game was closed still counts.
        if (state == (int)RankType.Ready)
        {
            OnRankStart();
        }
        else
        {
            // Passing the saved start keeps rounds on their 24-hour schedule instead of restarting
            // them from now.
            StartCoroutine(WaitRankRewardAsync(SaveData.Instance.RankStartTime));
        }
    }

    /// <summary>
    /// 初始化快递状态：Ready可领取，否则从ExpressStartTime继续倒计时
    /// </summary>
    public void InitCelebration1(int state)
    {
        // For Ona, if more than 14400 s passed while the game was closed, the first pass of the
        // loop ends the wait at once.
        if (state == (int)ExpressType.Ready)
        {
            btn_Express.interactable = true;
        }
        else
        {
            btn_Express.interactable = false;
            // The button stays locked until the resumed countdown reaches its end.
            StartCoroutine(WaitExpressAsync(SaveData.Instance.ExpressStartTime));
        }
    }

    /// <summary>
    /// 初始化加速广告状态：上次加速未结束则恢复剩余时间
    /// </summary>
    public void InitCelebration2(int state)
    {
        // Example: a SpeedStartTime 200 s ago gives remain = 600 - 200 = 400, which becomes
        // SpeedUpTotalTime; one 700 s ago gives -100 and nothing is restored.
        float remain = SpeedTime - (float)DateTime.Now.Subtract(SaveData.Instance.SpeedStartTime).TotalSeconds;
        if (state != (int)AdType.Ready && remain > 0)
        {
            SaveData.Instance.SpeedUpTotalTime = remain;
            // Sets the same SpeedAdBool flag that Update clears when SpeedUpTotalTime reaches 0.
            speedAd.GetComponent<Animator>().SetBool("SpeedAdBool", true);
            btn_Ad.GetComponent<Animator>().enabled = false;
            btn_Ad1.GetComponent<Animator>().enabled = false;
            btn_Ad1.interactable = false;
        }
    }

    /// <summary>
    /// 开始新一轮排名
    /// </summary>
    public void OnRankStart()
    {
        // The start time is saved first so that a restart can resume the same 24-hour round
        // through InitCelebration.
        SaveData.Instance.RankStartTime = DateTime.Now;
        SaveData.Instance.rankType = RankType.Ona;
        StartCoroutine(WaitRankRewardAsync(DateTime.Now));
    }

    /// <summary>
    /// 打开快递后开始等待下一个快递
    /// </summary>
    public void OnExpressStart()
    {
        // Clears any ad reduction left from the previous wait before the next one starts.
        timeReduce1 = 0;
        btn_Express.interactable = false;
        SaveData.Instance.ExpressStartTime = DateTime.Now;
        SaveData.Instance.expressType = ExpressType.Ona;
        // WaitExpressAsync compares against this moment, and the saved copy lets InitCelebration1
        // resume from it.
        StartCoroutine(WaitExpressAsync(DateTime.Now));
    }

    /// <summary>
    /// 排名倒计时，结束时弹出排名奖励并开始新一轮
    /// </summary>
    IEnumerator WaitRankRewardAsync(DateTime startTime)
    {
        // Loops until the round is over; deactivating this GameObject would stop it, because Unity
        // ends coroutines on inactive objects.
        while (true)
        {
            // Elapsed time is recomputed from the wall clock on every pass, so slow or skipped
            // frames do not slow the countdown.
            TimeSpan elapsed = DateTime.Now.Subtract(startTime);
            // The comparison is strictly greater, so at exactly 86400 s one more tick shows 0:0:0
            // first.
            if (elapsed.TotalSeconds > RankTime)
            {
                // Opens once for the finished round, even when several 24-hour periods passed
                // while the game was closed.
                RankRewardPanel.SetActive(true);
                // The new round starts its own coroutine, and then this one exits.
                OnRankStart();
                yield break;
            }
            // Example: 3723.6 s elapsed leaves (int)82676.4 = 82676 s, shown without zero padding
            // as 22:57:56.
            TimeSpan remaining = new TimeSpan(0, 0, (int)(RankTime - elapsed.TotalSeconds));
            text_RankTime.text = (int)remaining.TotalHours + ":" + remaining.Minutes + ":" + remaining.Seconds;
            // Redraws about every 0.9 s, under one second, so the text changes roughly once per
            // displayed second.
            yield return new WaitForSeconds(0.9f);
        }
    }

    /// <summary>
    /// 快递倒计时（看广告可减少timeReduce1），结束时快递可领取
    /// </summary>
    IEnumerator WaitExpressAsync(DateTime startTime)
    {
        while (true)
        {
            TimeSpan elapsed = DateTime.Now.Subtract(startTime);
            // timeReduce1 is read on every pass, so an ad watched mid-wait shortens the current
            // countdown at once.
            if (elapsed.TotalSeconds > ExpressTime - timeReduce1)
            {
                // Reset so the next express starts with the full 14400 s wait.
                timeReduce1 = 0;
                // Empty text hides the countdown while the express is ready.
                text_ExpressTime.text = "";
                btn_Express.interactable = true;
                // Saved as Ready so that after a restart InitCelebration1 enables the button.
                SaveData.Instance.expressType = ExpressType.Ready;
                yield break;
            }
            // Example: 3600 s elapsed with timeReduce1 at 1800 leaves 9000 s, shown as 2:30:0.
            TimeSpan remaining = new TimeSpan(0, 0, (int)(ExpressTime - elapsed.TotalSeconds - timeReduce1));
            text_ExpressTime.text = (int)remaining.TotalHours + ":" + remaining.Minutes + ":" + remaining.Seconds;
            yield return new WaitForSeconds(0.9f);
        }
    }
}
