/*
 * Runs the main game screen: the constructor wires every button callback on the view to a handler
 * here, and the handlers move state through the shared SaveData.Instance singleton, PlayerPrefs
 * and the other screen handlers reached through UIManager. Money flows through UpdateMoney: an
 * index of -1 changes the total, while a building index 0 to 4 only starts a flying-gold
 * animation. Per-building earnings accumulate through UpdateMoneyCollection and are capped at each
 * building's maxGoldNum. Employee slots come from SaveData.Instance.Employees, filled by hiring,
 * buying or tutorial steps and grown one slot per level-up. InitUI must run before leveling so the
 * level slider holds the current threshold. Endless coroutines animate hints, and a press counter
 * drives the tutorial panels.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using Ads;
public class MainGameViewHandler : UIHandler
{
    public int Int_invite = 1;
    public int int_Invite;
    public UIMainGameView View;
    /// <summary>
    /// Cached claim flags for the review, invite and code-redeem rewards. The matching CanClaim
    /// method overwrites each one from its PlayerPrefs value just before a click handler reads it.
    /// A missing key reads as 0, so a reward that was never claimed reads as true.
    /// </summary>
    private bool evaluate = true;
    private bool invite = true;
    private bool lengend = true;
    private bool menu1 = true;

    /// <summary>
    /// Takes the generic UIBase, casts it to UIMainGameView and keeps it as View, then points each
    /// of the view's click delegates at a handler here. The cast throws if the component is some
    /// other view type, so this handler can only be built for the main game view.
    /// </summary>
    public MainGameViewHandler(UIBase component) : base(component)
    {
        this.View = (UIMainGameView)component;
        this.View.OnClickAd1 = new UIBase.OrderCallback(this.OnClickAd1);
        this.View.OnClickAd = new UIBase.OrderCallback(this.OnClickAd);
        this.View.OnClickOffice = new UIBase.OrderCallback(this.OnClickOffice);
        this.View.OnClickHire = new UIBase.OrderCallback(this.OnClickHire);
        this.View.OnClickBuy = new UIBase.OrderCallback(this.OnClickBuy);
        this.View.OnClickSpeedExpress = new UIBase.OrderCallback(this.OnClickSpeedExpress);
        this.View.OnClickMenu = new UIBase.OrderCallback(this.OnClickMenu);
        this.View.OnClickRead = new UIBase.OrderCallback(this.OnClickRead);
        this.View.OnClickRandom = new UIBase.OrderCallback(this.OnClickRandom);
        this.View.OnClickMoney = new UIBase.OrderCallback(this.OnClickMoney);
        this.View.OnClickBack1 = new UIBase.OrderCallback(this.OnClickBack1);
        this.View.OnClickEnter = new UIBase.OrderCallback(this.OnClickEnter);
        this.View.OnClickBuilding01 = new UIBase.OrderCallback(this.OnClickBuilding01);
        this.View.OnClickBuilding02 = new UIBase.OrderCallback(this.OnClickBuilding02);
        this.View.OnClickBuilding03 = new UIBase.OrderCallback(this.OnClickBuilding03);
        this.View.OnClickBuilding04 = new UIBase.OrderCallback(this.OnClickBuilding04);
        this.View.OnClickBuilding05 = new UIBase.OrderCallback(this.OnClickBuilding05);
        this.View.OnClickCollect_01 = new UIBase.OrderCallback(this.OnClickCollect_01);
        this.View.OnClickCollect_02 = new UIBase.OrderCallback(this.OnClickCollect_02);
        this.View.OnClickCollect_03 = new UIBase.OrderCallback(this.OnClickCollect_03);
        this.View.OnClickCollect_04 = new UIBase.OrderCallback(this.OnClickCollect_04);
        this.View.OnClickCollect_05 = new UIBase.OrderCallback(this.OnClickCollect_05);
        this.View.OnClickBack_01 = new UIBase.OrderCallback(this.OnClickBack_01);
        this.View.OnClickBack_02 = new UIBase.OrderCallback(this.OnClickBack_02);
        this.View.OnClickBack_03 = new UIBase.OrderCallback(this.OnClickBack_03);
        this.View.OnClickBack_04 = new UIBase.OrderCallback(this.OnClickBack_04);
        this.View.OnClickBack_05 = new UIBase.OrderCallback(this.OnClickBack_05);
        this.View.OnClickDailyReward = new UIBase.OrderCallback(this.OnClickDailyReward);
        this.View.OnClickSetting = new UIBase.OrderCallback(this.OnClickSetting);
        this.View.OnClickRoulette = new UIBase.OrderCallback(this.OnClickRoulette);
        this.View.OnClickTopTen = new UIBase.OrderCallback(this.OnClickTopTen);
        this.View.OnClickProfile = new UIBase.OrderCallback(this.OnClickProfile);
        this.View.OnClickAchievement = new UIBase.OrderCallback(this.OnClickAchievement);
        this.View.OnClickArchives = new UIBase.OrderCallback(this.OnClickArchives);
        this.View.OnClickTopUp = new UIBase.OrderCallback(this.OnClickTopUp);
        this.View.OnClickShare = new UIBase.OrderCallback(this.OnClickShare);
        this.View.OnClickTask = new UIBase.OrderCallback(this.OnClickTask);
        this.View.OnClickCloseCountDownPanel = new UIBase.OrderCallback(this.OnClickCloseCountDownPanel);
        this.View.OnClickEvaluate = new UIBase.OrderCallback(this.OnClickEvaluate);
        this.View.OnClickGoEvaluate = new UIBase.OrderCallback(this.OnClickGoEvaluate);
        this.View.OnClickCloseEvaluate = new UIBase.OrderCallback(this.OnClickCloseEvaluate);
        this.View.OnClickGoWeiXin = new UIBase.OrderCallback(this.OnClickGoWeiXin);
        this.View.OnClickConversion = new UIBase.OrderCallback(this.OnClickConversion);
        this.View.OnClickCloseInvite = new UIBase.OrderCallback(this.OnClickCloseInvite);
        this.View.OnClickInvite = new UIBase.OrderCallback(this.OnClickInvite);
        this.View.OnClickOpenRank = new UIBase.OrderCallback(this.OnClickOpenRank);
        this.View.OnClickCloseRank = new UIBase.OrderCallback(this.OnClickCloseRank);
        this.View.OnClickRank = new UIBase.OrderCallback(this.OnClickRank);
        this.View.OnClickRankReward = new UIBase.OrderCallback(this.OnClickRankReward);
        this.View.OnClickRankAd = new UIBase.OrderCallback(this.OnClickRankAd);
        this.View.OnClickExpressAd = new UIBase.OrderCallback(this.OnClickExpressAd);
        this.View.OnClickCloseExpress = new UIBase.OrderCallback(this.OnClickCloseExpress);
        this.View.OnClickTxtButton1 = new UIBase.OrderCallback(this.OnClickButton1);
        this.View.OnClickTxtButton2 = new UIBase.OrderCallback(this.OnClickButton2);
        this.View.OnClickTxtButton3 = new UIBase.OrderCallback(this.OnClickButton3);
        this.View.OnClickCloseTxt = new UIBase.OrderCallback(this.OnClickCloseTxt);
        this.View.OnClickCloseLegendPanel = new UIBase.OrderCallback(this.OnClickCloseLegendPanel);
        this.View.OnClickGoweixin = new UIBase.OrderCallback(this.OnClickGoweixin);
        this.View.OnClickConversionLegend = new UIBase.OrderCallback(this.OnClickConversionLegend);
        this.View.OnClickOpenLengendPanel = new UIBase.OrderCallback(this.OnClickOpenLegendPanel);
        this.View.OnClickCloseRandom = new UIBase.OrderCallback(this.OnClickCloseRandom);
        this.View.OnClickDouYin = new UIBase.OrderCallback(this.OnClickDouYin);
        this.View.OnClickVideo = new UIBase.OrderCallback(this.OnClickVideo);
        this.View.OnClickConversion_Douyin = new UIBase.OrderCallback(this.OnClickConversion_Douyin);
        this.View.OnClickConversion_Video = new UIBase.OrderCallback(this.OnClickConversion_Video);
        this.View.OnClickConversion_KuaiShou = new UIBase.OrderCallback(this.OnClickConversion_KuaiShou);
        this.View.OnClickConversion_Tecent = new UIBase.OrderCallback(this.OnClickConversion_Tecent);
        this.View.OnClickConversion_AiQiYi = new UIBase.OrderCallback(this.OnClickConversion_AiQiYi);
        this.View.OnClickConversion_YouKu = new UIBase.OrderCallback(this.OnClickConversion_YouKu);
        this.View.OnClickConversion_YouTube = new UIBase.OrderCallback(this.OnClickConversion_YouTube);
        this.View.OnClickCloseDouyin = new UIBase.OrderCallback(this.OnClickCloseDouyin);
        this.View.OnClickCloseVideo = new UIBase.OrderCallback(this.OnClickCloseVideo);
        this.View.OnClickAutomatic = new UIBase.OrderCallback(this.OnClickAutomatic);
        this.View.OnClickCloseAutomatic = new UIBase.OrderCallback(this.OnClickCloseAutomatic);
        this.View.OnClickAdAutomatic = new UIBase.OrderCallback(this.OnClickAdAutomatic);
        this.View.OnClickGoWeChat = new UIBase.OrderCallback(this.OnClickGoWeChat);
        this.View.OnClickExpress = new UIBase.OrderCallback(this.OnClickExpress);
        this.View.OnClickPvp = new UIBase.OrderCallback(this.OnClickPvp);
        this.View.OnClickChengLong = new UIBase.OrderCallback(this.OnClickChengLong);
        this.View.OnClickDouLuo = new UIBase.OrderCallback(this.OnClickDouLuo);
        this.View.OnClickEvoluation = new UIBase.OrderCallback(this.OnClickEvoluation);
        this.View.OnClickPulverizer = new UIBase.OrderCallback(this.OnClickPulverizer);
        this.View.OnClickPocketTrip = new UIBase.OrderCallback(this.OnClickPocketTrip);
        this.View.OnClickSmall = new UIBase.OrderCallback(this.OnClickSmall);
        this.View.OnClickEmperor = new UIBase.OrderCallback(this.OnClickEmperor);
        this.View.OnClickThrough = new UIBase.OrderCallback(this.OnClickThrough);
        this.View.OnClickMyEmpire = new UIBase.OrderCallback(this.OnClickMyEmpire);
        this.View.OnClickCloseMoreGame = new UIBase.OrderCallback(this.OnClickCloseMoreGame);
        this.View.OnClickOpenMoreGame = new UIBase.OrderCallback(this.OnClickOpenMoreGame);
        this.View.OnClickCloseInvite1 = new UIBase.OrderCallback(this.OnClickCloseInvite1);
        this.View.OnClickGoWeiBo = new UIBase.OrderCallback(this.OnClickGoWeiBo);
        this.View.OnClickGoWeiBo1 = new UIBase.OrderCallback(this.OnClickGoWeiBo1);
        this.View.OnClickGoWeiBo2 = new UIBase.OrderCallback(this.OnClickGoWeiBo2);
        // These refreshes run once at construction, after all delegates are bound: the daily
        // badge, the invite reward rows and the level-progress slider. Each reads SaveData or view
        // text, so SaveData.Instance must already be loaded at this point.
        this.UpdateDailyMessage();
        this.UpdateAllInvite();
        this.UpdateLevelSlider();
    }
    public void OnClickPvp()
    {
        // Switches to the PvP ranking screen, then has that screen's view refresh its world-time
        // display starting from 0. The ChangeUI call comes first so the ranking view is set up
        // before it is refreshed.
        View.ChangeUI("PvpRankView", false);
        MonoSingleton<UIManager>.Instance.GetHandler<PvpRankViewHandler>().View.RankWorldTime(0);
    }
    public void OnClickGoWeChat()
    {
        
    }
    /// <summary>
    /// Rebuilds the invite reward list from scratch. It destroys the existing rows, clamps the
    /// displayed invite count at 50, and, when the maximum label reads exactly "50", creates one
    /// row per index 0 to 49 through UpdateInvite.
    /// </summary>
    public void UpdateAllInvite()
    {
        // Stepping forward with GetChild(i) while destroying works because Unity's Destroy is
        // deferred to the end of the frame, so childCount and the child order stay unchanged
        // during this loop.
        for (int i = 0; i < View.transform_Invite.transform.childCount; i++)
        {
            GameObject.Destroy(View.transform_Invite.transform.GetChild(i).gameObject);
        }
        // int.Parse throws if the label text is not a plain integer, so the invite number label
        // must always hold digits when this runs.
        if (int.Parse(View.text_InviteNumber.text) >= 50)
        {//邀请人数已达最大
            View.text_InviteNumber.text = "50";
        }
        // The comparison is against the text "50", not a number. If the label shows anything else
        // (for example "50.0" or an empty string), no rows are created.
        if (View.text_MaxInviteNumber.text == "50")
        {
            for (int i = 0; i < 50; i++)
            {
                UpdateInvite(i);
            }
        }
    }

    /// <summary>
    /// Instantiates one invite reward row for a zero-based index. It fills the row's labels and
    /// hooks a claim button whose handler captures both index and btn_Get, so each row checks and
    /// records its own claim.
    /// </summary>
    public void UpdateInvite(int index)
    {

        // The row prefab's layout is relied on by position: child 2 holds the reward label, child
        // 4 the invite ordinal and child 6 the claim button. Reordering children in the InviteGrid
        // prefab breaks these lookups.
        GameObject go = GameObject.Instantiate(View.InviteGrid, View.transform_Invite);
        Text text_InviteMoney = go.transform.GetChild(2).GetComponent<Text>();
        Text text_Invite = go.transform.GetChild(4).GetComponent<Text>();
        Button btn_Get = go.transform.GetChild(6).GetComponent<Button>();

        text_Invite.text = (index + 1).ToString();
        // The shown reward is 100 times the per-employee Reward of the highest employee level
        // reached. For example, a Reward of 30 displays 3000. The click handler recomputes the
        // amount, so a level change after the row is built raises the granted amount but not this
        // label.
        text_InviteMoney.text = (SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 100).ToString();
        // A row stays clickable only while its PlayerPrefs key "inviteGet" plus index is still 0
        // (absent). Keys are per index, so each of the 50 rows is claimed at most once across
        // sessions.
        btn_Get.interactable = PlayerPrefs.GetInt("inviteGet" + index) == 0;//已领取的不能再领
        btn_Get.onClick.AddListener(() =>
        {
            // A row can be claimed when its one-based ordinal is at most the current invite count.
            // With the label at "3", indexes 0 and 1 pass the less-than test and index 2 passes
            // the equality test, while index 3 and above do nothing on click.
            if (View.text_InviteNumber.text == (index + 1).ToString() || index + 1 < int.Parse(View.text_InviteNumber.text))
            {

                // Passing -1 routes the amount straight into SaveData.Instance.Money and refreshes
                // both money labels, with no flying-gold animation.
                UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 100, OperationMode.Add, -1);
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[19].CodeString[SaveData.Instance.Language] + (SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 100));
                btn_Get.interactable = false;
                // The claim is persisted only after the money is added and the button disabled.
                // Rebuilding the list later then restores the disabled state from this key.
                PlayerPrefs.SetInt("inviteGet" + index, 1);
            }


        });
    }
    /// <summary>
    /// Shows the more-games panel and, half the time, an interstitial ad. Random.Range(0, 2) with
    /// ints returns 0 or 1, so the ad appears on a roughly one-in-two roll.
    /// </summary>
    public void OnClickOpenMoreGame()
    {
        View.MoreGamePanel.SetActive(true);
        int rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
        {
            AdsManager.Instance.ShowIntersititialAd(1);
        }
    }
    /// <summary>
    /// This handler and the ones below it, through OnClickMyEmpire, only hand a fixed external
    /// address to Application.OpenURL. They change no game state and grant no reward.
    /// </summary>
    public void OnClickChengLong()
    {
        Application.OpenURL("http://h.lequ.com/webgame/in/id/348/gid/481/lq_sid/YOUR_LQ_SID");
    }
    public void OnClickDouLuo()
    {
        Application.OpenURL("http://h.lequ.com/webgame/in/id/265/gid/117/lq_sid/YOUR_LQ_SID");
    }
    public void OnClickEvoluation()
    {
        Application.OpenURL("https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_1");
    }
    public void OnClickPulverizer()
    {
        Application.OpenURL("https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_2");
    }
    public void OnClickPocketTrip()
    {
        Application.OpenURL("http://h.lequ.com/webgame/in/id/363/gid/506/lq_sid/YOUR_LQ_SID");
    }
    public void OnClickSmall()
    {
        Application.OpenURL("http://h.lequ.com/webgame/in/id/264/gid/355/lq_sid/YOUR_LQ_SID");
    }
    public void OnClickEmperor()
    {
        Application.OpenURL("http://h.lequ.com/?lq_sitem=11&lq_sid=YOUR_LQ_SID#gamedetail_6520");
    }
    public void OnClickThrough()
    {
        Application.OpenURL("http://h.lequ.com/?lq_sitem=11&lq_sid=YOUR_LQ_SID#gamedetail_6895");
    }
    public void OnClickMyEmpire()
    {
        Application.OpenURL("http://h.lequ.com/?lq_sitem=11&lq_sid=YOUR_LQ_SID#gamedetail_6825");
    }
    /// <summary>
    /// Hides the more-games panel with the same one-in-two interstitial roll as opening it.
    /// </summary>
    public void OnClickCloseMoreGame()
    {
        View.MoreGamePanel.SetActive(false);
        int rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
        {
            AdsManager.Instance.ShowIntersititialAd(1);
        }
    }
    /// <summary>
    /// Opens the automatic panel and always shows interstitial slot 1, unlike the open and close
    /// handlers above, which roll for it.
    /// </summary>
    public void OnClickAutomatic()
    {
        View.AutomaticPanel.SetActive(true);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    public void OnClickCloseAutomatic()
    {
        View.AutomaticPanel.SetActive(false);

    }
    /// <summary>
    /// Opens the express panel with an unconditional interstitial. The reward for this panel is
    /// granted separately by OnClickExpressAd.
    /// </summary>
    public void OnClickExpress()
    {
        View.expressPanel.SetActive(true);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    /// <summary>
    /// Speeds up the express timer. When SaveData.Instance.expressType is Ready it only shows
    /// localized message 24. Otherwise it plays rewarded ad slot 3, and only the ad's completion
    /// callback applies the effect.
    /// </summary>
    public void OnClickSpeedExpress()
    {
        AudioController._instance.PlayMusic(5);
        if (SaveData.Instance.expressType == ExpressType.Ready) {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[24].CodeString[SaveData.Instance.Language]);
        } else{
            AdsManager.Instance.ShowAD(3, () =>
            {
                // The callback adds 3600 to the view's timeReduce1 counter and bumps GameManager's
                // i counter. Both run only if the ad reports completion, so a skipped ad changes
                // nothing.
                View.timeReduce1 += 3600;
                MonoSingleton<GameManager>.Instance.i++;
            });

        }
    }
    /// <summary>
    /// Toggles the menu panel's Animator between its two states through the "Menu1Bool" parameter
    /// and swaps the menu button sprite to match. The toggle state lives in the menu field declared
    /// further down, which starts false.
    /// </summary>
    public void OnClickMenu()
    {
        Animator ani = View.MenuPanel.GetComponent<Animator>();

        // While menu is false, the first click opens (sets the parameter true) and shows
        // sprite111[0]. The next click reverses both. sprite111 must hold at least two sprites.
        if (menu == false)
        {
            ani.SetBool("Menu1Bool", true);
            menu = true;
            View.btn_Menu.GetComponent<Image>().sprite = View.sprite111[0];
        }
        else if (menu == true)
        {
            ani.SetBool("Menu1Bool", false);
            menu = false;
            View.btn_Menu.GetComponent<Image>().sprite = View.sprite111[1];
        }
    }
    /// <summary>
    /// Opens the account-entry panel that the OnClickConversion_* handlers read from and always
    /// shows an interstitial.
    /// </summary>
    public void OnClickDouYin()
    {
        
        AudioController._instance.PlayMusic(5);
        View.DouYinPanel.SetActive(true);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    public void OnClickVideo()
    {
        AudioController._instance.PlayMusic(5);
        View.VideoPanel.SetActive(true);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
   
    /// <summary>
    /// Each of these bool fields pairs with a CanClaim method of the same shape. The field caches
    /// whether that reward is still unclaimed, and the method sets and returns it.
    /// </summary>
    public bool douyin = true;
    /// <summary>
    /// Converts a stored PlayerPrefs value into the cached flag: 1 means already claimed (false), 0
    /// means claimable (true). Any other value leaves the previous flag as it was. Callers use the
    /// side effect on the field as well as the return value.
    /// </summary>
    public bool CanClaimDouyin(int claimed)
    {
        if (claimed == 1)
        {
            douyin = false;
        }
        else if (claimed == 0)
        {
            douyin = true;

        }
        return douyin;
    }
    public bool kuaishou = true;
    public bool CanClaimKuaishou(int claimed)
    {
        if (claimed == 1)
        {
            kuaishou = false;
        }
        else if (claimed == 0)
        {
            kuaishou = true;

        }
        return kuaishou;
    }
    public bool Tecent = true;
    public bool CanClaimTecent(int claimed)
    {
        if (claimed == 1)
        {
            Tecent = false;
        }
        else if (claimed == 0)
        {
            Tecent = true;

        }
        return Tecent;
    }
    public bool aiqiyi = true;
    public bool CanClaimAiqiyi(int claimed)
    {
        if (claimed == 1)
        {
            aiqiyi = false;
        }
        else if (claimed == 0)
        {
            aiqiyi = true;

        }
        return aiqiyi;
    }
    public bool youku = true;
    public bool CanClaimYouku(int claimed)
    {
        if (claimed == 1)
        {
            youku = false;
        }
        else if (claimed == 0)
        {
            youku = true;

        }
        return youku;
    }
    public bool YouTube = true;
    public bool CanClaimYouTube(int claimed)
    {
        if (claimed == 1)
        {
            YouTube = false;
        }
        else if (claimed == 0)
        {
            YouTube = true;

        }
        return YouTube;
    }
    /// <summary>
    /// Grants the first account-entry reward once. It reads the claim flag from PlayerPrefs, and if
    /// the flag is unclaimed and the matching InputField under the panel's scroll content is
    /// non-empty, it starts a timer and records the claim.
    /// </summary>
    public void OnClickConversion_Douyin()//抖音填写账号
    {
        AudioController._instance.PlayMusic(5);
        // The return value is ignored. The check below reads the douyin field that this call just
        // updated.
        CanClaimDouyin(PlayerPrefs.GetInt("douyin"));
        if (douyin == true)
        {
            // Looks up the field by the exact path
            // Panel/ScrollView/Viewport/Content/obj_douyin/InputField. A renamed node in the
            // prefab makes Find return null and throws. Only an empty check is done, so any
            // non-empty text is accepted.
            if (!string.IsNullOrEmpty(View.DouYinPanel.transform.Find("Panel").transform.Find("ScrollView").transform.Find("Viewport").transform.Find("Content").transform.Find("obj_douyin").transform.Find("InputField").GetComponent<InputField>().text))
            {
                View.btn_ConversionDouyin.interactable = false;
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
                // 10800 seconds is three hours. The view's time and conin fields are set together,
                // so the view presumably counts down this value, which is the reward's waiting
                // period.
                View.time = 10800;
                View.conin = true;
                // Writing 1 makes later calls read the flag as claimed, so on a second click the
                // else branch below only shows the message again.
                PlayerPrefs.SetInt("douyin", 1);

            }
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
        }
    }
    public void OnClickConversion_KuaiShou()//快手填写账号
    {
        AudioController._instance.PlayMusic(5);
        CanClaimDouyin(PlayerPrefs.GetInt("kuaishou"));
        Debug.Log("kuaishou");
        if (douyin == true)
        {
            // Same path pattern with the obj_kuaishou entry. Unlike the first handler, an empty
            // field here produces localized message 26 instead of doing nothing.
            if (!string.IsNullOrEmpty(View.DouYinPanel.transform.Find("Panel").transform.Find("ScrollView").transform.Find("Viewport").transform.Find("Content").transform.Find("obj_kuaishou").transform.Find("InputField").GetComponent<InputField>().text))
            {
                View.btn_ConversionKuaiShou.interactable = false;
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
                // Each entry handler uses its own timer and flag pair on the view (time1 and
                // conin1 here, time2 to time5 for the ones that follow), so several countdowns can
                // run at once.
                View.time1 = 10800;
                View.conin1 = true;
                PlayerPrefs.SetInt("kuaishou", 1);
            }
            else
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[26].CodeString[SaveData.Instance.Language]);
            }
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
        }


    }
    public void OnClickConversion_Tecent()//腾讯填写账号
    {
        AudioController._instance.PlayMusic(5);
        CanClaimDouyin(PlayerPrefs.GetInt("tecent"));
        if (douyin == true)
        {
            if (!string.IsNullOrEmpty(View.DouYinPanel.transform.Find("Panel").transform.Find("ScrollView").transform.Find("Viewport").transform.Find("Content").transform.Find("obj_tecent").transform.Find("InputField").GetComponent<InputField>().text))
            {
                View.btn_ConversionTecent.interactable = false;
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
                View.time2 = 10800;
                View.conin2 = true;
                PlayerPrefs.SetInt("tecent", 1);
            }
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
        }


    }
    public void OnClickConversion_AiQiYi()//爱奇艺填写账号
    {
        AudioController._instance.PlayMusic(5);
        CanClaimDouyin(PlayerPrefs.GetInt("aiqiyi"));
        if (douyin == true)
        {
            if (!string.IsNullOrEmpty(View.DouYinPanel.transform.Find("Panel").transform.Find("ScrollView").transform.Find("Viewport").transform.Find("Content").transform.Find("obj_aiqiyi").transform.Find("InputField").GetComponent<InputField>().text))
            {
                View.btn_ConversionAiQiYi.interactable = false;
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
                View.time3 = 10800;
                View.conin3 = true;
                PlayerPrefs.SetInt("aiqiyi", 1);
            }
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
        }


    }
    public void OnClickConversion_YouKu()//优酷填写账号
    {
        AudioController._instance.PlayMusic(5);
        CanClaimDouyin(PlayerPrefs.GetInt("youku"));
        if (douyin == true)
        {
            if (!string.IsNullOrEmpty(View.DouYinPanel.transform.Find("Panel").transform.Find("ScrollView").transform.Find("Viewport").transform.Find("Content").transform.Find("obj_youku").transform.Find("InputField").GetComponent<InputField>().text))
            {
                View.btn_ConversionYouKu.interactable = false;
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
                View.time4 = 10800;
                View.conin4 = true;
                PlayerPrefs.SetInt("youku", 1);
            }
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
        }


    }
    public void OnClickConversion_YouTube()//YouTube填写账号
    {
        AudioController._instance.PlayMusic(5);
        CanClaimDouyin(PlayerPrefs.GetInt("youtube"));
        if (douyin == true)
        {
            if (!string.IsNullOrEmpty(View.DouYinPanel.transform.Find("Panel").transform.Find("ScrollView").transform.Find("Viewport").transform.Find("Content").transform.Find("obj_youtube").transform.Find("InputField").GetComponent<InputField>().text))
            {
                View.btn_ConversionYouTube.interactable = false;
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
                View.time5 = 10800;
                View.conin5 = true;
                PlayerPrefs.SetInt("youtube", 1);
            }
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
        }


    }
    public bool video = true;
    public bool CanClaimVideo(int claimed)
    {
        if (claimed == 1)
        {
            video = false;
        }
        else if (claimed == 0)
        {
            video = true;

        }
        return video;
    }
    /// <summary>
    /// Grants the reward for the single InputField on the video panel, with its own PlayerPrefs key
    /// and the video flag. It reuses the view's time and conin fields, so starting it resets the
    /// same countdown that the first account-entry handler sets.
    /// </summary>
    public void OnClickConversion_Video()//影视填写账号
    {
        AudioController._instance.PlayMusic(5);
        CanClaimVideo(PlayerPrefs.GetInt("video"));
        if (video == true)
        {
            // Path is Panel/InputField under VideoPanel. An empty field or an already-claimed flag
            // gives no message on this panel.
            if (!string.IsNullOrEmpty(View.VideoPanel.transform.Find("Panel").transform.Find("InputField").GetComponent<InputField>().text))
            {
                View.btn_ConversionVideo.interactable = false;
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[25].CodeString[SaveData.Instance.Language]);
                View.time = 10800;
                View.conin = true;
                PlayerPrefs.SetInt("video", 1);
            }
        }
        
    }
    public void OnClickCloseDouyin()
    {
        AudioController._instance.PlayMusic(5);
        View.DouYinPanel.SetActive(false);
    }
    public void OnClickCloseVideo()
    {

        View.VideoPanel.SetActive(false);
    }
    public void OnClickCloseExpress()
    {
        View.expressPanel.SetActive(false);
    }
    /// <summary>
    /// Plays rewarded ad slot 6. Only on completion does it close the express panel and add a bonus
    /// of 36000 times the highest employee level's Reward.
    /// </summary>
    public void OnClickExpressAd() {
        AudioController._instance.PlayMusic(5);
        AdsManager.Instance.ShowAD(6, () =>
        {
            View.expressPanel.SetActive(false);
            // The bonus is added with -1, so it lands directly in the total without animation. For
            // example, a Reward of 5 grants 180000. The same product is rebuilt for the message so
            // the two always agree.
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 36000, OperationMode.Add, -1);
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[27].CodeString[SaveData.Instance.Language] + (SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 36000));

        });
    }
    public void OnClickCloseRandom()
    {
        View.panelRandom.SetActive(false);
        
    }
    public void OnClickCloseLegendPanel()
    {
        AudioController._instance.PlayMusic(5);
        View.LegendPanel.SetActive(false);
    }
    /// <summary>
    /// Opens the code-entry panel, with the one-in-two interstitial roll used elsewhere.
    /// </summary>
    public void OnClickOpenLegendPanel()
    {
        AudioController._instance.PlayMusic(5);
        View.LegendPanel.SetActive(true);
        int rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
        {
            AdsManager.Instance.ShowIntersititialAd(1);
        }
    }
    public void OnClickGoweixin()
    {
        AudioController._instance.PlayMusic(5);
        Application.OpenURL("weixin://");
    }
    /// <summary>
    /// Same 1/0-to-flag conversion as the other CanClaim methods, backed by the lengend field and
    /// its own PlayerPrefs key.
    /// </summary>
    public bool CanClaimLegend(int claimed)
    {
        if (claimed == 1)
        {
            lengend = false;
        }
        else if (claimed == 0)
        {
            lengend = true;

        }
        return lengend;
    }
    /// <summary>
    /// Redeems a fixed code once. The typed text must equal the literal exactly (no trimming), and
    /// the grant is a fixed Number parsed from a string rather than scaled by employee level.
    /// </summary>
    public void OnClickConversionLegend()
    {
        AudioController._instance.PlayMusic(5);
        // Refreshes the cached flag from storage first, so a claim made in an earlier session
        // blocks this one.
        CanClaimLegend(PlayerPrefs.GetInt("lengend"));

        if (lengend == true)
        {
            if (View.inputLegend.GetComponent<InputField>().text == "520")
            {
                // UpdateMoney is reached through UIManager's registered MainGameViewHandler rather
                // than through this. It is the same operation only if that registry holds this
                // instance.
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(new Number("1666666"), OperationMode.Add, -1);

                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[28].CodeString[SaveData.Instance.Language] + new Number("1666666"));

                // Persisting the claim and setting the view's Lengendbool happen only after a
                // successful match. A wrong code shows message 29 and leaves the claim open for
                // retry.
                PlayerPrefs.SetInt("lengend", 1);
                View.Lengendbool = (true);

            }
            else
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[29].CodeString[SaveData.Instance.Language]);

            }

        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[30].CodeString[SaveData.Instance.Language]);
        }
    }
    /// <summary>
    /// Shows description panel 1 and the shared close button. OnClickCloseTxt hides both
    /// description panels and the button together, whichever one was opened.
    /// </summary>
    public void OnClickButton1()
    {
        AudioController._instance.PlayMusic(5);

        View.TxtDes1.SetActive(true);
        View.btn_CloseTxtButton.gameObject.SetActive(true);
    }

    public void OnClickButton2()
    {

    }
    public void OnClickButton3()
    {
        AudioController._instance.PlayMusic(5);

        View.TxtDes3.SetActive(true);
        View.btn_CloseTxtButton.gameObject.SetActive(true);
    }

    public void OnClickCloseTxt()
    {
        AudioController._instance.PlayMusic(5);
        View.TxtDes1.SetActive(false);
        View.TxtDes3.SetActive(false);
        View.btn_CloseTxtButton.gameObject.SetActive(false);
    }
    /// <summary>
    /// Closes the rank reward panel and adds 2000 times the highest employee level's Reward without
    /// an ad. OnClickRankAd grants ten times as much (20000×) but only after a completed rewarded
    /// ad.
    /// </summary>
    public void OnClickRankReward()
    {//领取奖励
        AudioController._instance.PlayMusic(5);
        View.RankRewardPanel.SetActive(false);
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 2000, OperationMode.Add, -1);

        MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[39].CodeString[SaveData.Instance.Language] + (SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 2000));
        Debug.Log((SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 2).ToString());
    }
    public void OnClickRankAd()
    {
        AudioController._instance.PlayMusic(5);
        // Rewarded ad slot 7. The panel stays open if the ad is not completed, so the player can
        // still take the plain reward.
        AdsManager.Instance.ShowAD(7, () =>
        {
            View.RankRewardPanel.SetActive(false);
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 20000, OperationMode.Add, -1);

            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[39].CodeString[SaveData.Instance.Language] + (SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Reward * 20000));


        });


    }
    public void OnClickOpenRank()
    {
        AudioController._instance.PlayMusic(5);
        View.RankPanel.SetActive(true);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    public void OnClickCloseRank()
    {
        AudioController._instance.PlayMusic(5);
        View.RankPanel.SetActive(false);
    }
    public void OnClickRank()
    {
    }
    public void OnClickCloseCountDownPanel()
    {
        AudioController._instance.PlayMusic(5);
        View.CountDownPanel.SetActive(false);
    }


    public void OnClickGoWeiBo()
    {
        AudioController._instance.PlayMusic(5);
        Application.OpenURL("https://weibo.com/examplestudio?is_all=1");
    }
    public void OnClickGoWeiBo1()
    {
        AudioController._instance.PlayMusic(5);
        Application.OpenURL("https://weibo.com/examplestudio?is_all=1");
    }
    public void OnClickGoWeiBo2()
    {
        AudioController._instance.PlayMusic(5);
        Application.OpenURL("https://weibo.com/examplestudio?is_all=1");
    }

    public void OnClickGoWeiXin()
    {
        AudioController._instance.PlayMusic(5);
        Application.OpenURL("weixin://");
    }
    /// <summary>
    /// Claims the invite-code reward once. A non-empty code starts a three-hour countdown (10800)
    /// on the view and shows the countdown panel. After the claim, any click just reopens that
    /// panel.
    /// </summary>
    public void OnClickConversion()
    {
        AudioController._instance.PlayMusic(5);


        // Reloads the invite flag from PlayerPrefs before the test below. The default for a
        // missing key is 0, which means claimable.
        CanClaimInvite(PlayerPrefs.GetInt("invite"));

        if (invite == true)
        {
            // Path Panel/bg/InputField under InvitePanel. Only emptiness is checked, and an empty
            // field does nothing, with no message.
            if (!string.IsNullOrEmpty(View.InvitePanel.transform.Find("Panel").transform.Find("bg").transform.Find("InputField").GetComponent<InputField>().text))
            {
                // countbool and time are set before the panel is shown so the view starts its
                // countdown from the new value. The claim is persisted immediately, not when the
                // countdown ends.
                View.countbool = true;
                View.time = 10800;
                View.CountDownPanel.SetActive(true);
                PlayerPrefs.SetInt("invite", 1);
            }
        }
        else
        {
            View.CountDownPanel.SetActive(true);
        }
    }
    public bool CanClaimInvite(int claimed)
    {
        if (claimed == 1)
        {
            invite = false;
        }
        else if (claimed == 0)
        {
            invite = true;

        }
        return invite;
    }
    public void OnClickCloseInvite()
    {
        AudioController._instance.PlayMusic(5);
        View.InvitePanel.SetActive(false);
    }
    public void OnClickCloseInvite1()
    {
        AudioController._instance.PlayMusic(5);
        View.InvitePanel.SetActive(false);
    }
    /// <summary>
    /// Opens the invite panel and refreshes its slider and reward rows each time, so claims and
    /// level changes made since the last open are reflected before the interstitial appears.
    /// </summary>
    public void OnClickInvite()
    {
        AudioController._instance.PlayMusic(5);
        View.InvitePanel.SetActive(true);
        UpdateLevelSlider();
        UpdateAllInvite();
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    /// <summary>
    /// Maps the player level to the invite-panel slider as level × 0.05 and also stores the value
    /// under the PlayerPrefs key "level". For example, level 7 gives 0.35 and level 20 gives 1. Any
    /// level outside 1 to 20 leaves both the slider and the stored value untouched.
    /// </summary>
    public void UpdateLevelSlider()
    {
        switch (SaveData.Instance.Level)
        {
            case 1:
                View.slider_Level.value = 0.05f;
                PlayerPrefs.SetFloat("level", 0.05f);
                break;
            case 2:
                View.slider_Level.value = 0.1f;
                PlayerPrefs.SetFloat("level", 0.1f);
                break;
            case 3:
                View.slider_Level.value = 0.15f;
                PlayerPrefs.SetFloat("level", 0.15f);
                break;
            case 4:
                View.slider_Level.value = 0.2f;
                PlayerPrefs.SetFloat("level", 0.2f);
                break;
            case 5:
                View.slider_Level.value = 0.25f;
                PlayerPrefs.SetFloat("level", 0.25f);
                break;
            case 6:
                View.slider_Level.value = 0.3f;
                PlayerPrefs.SetFloat("level", 0.3f);
                break;
            case 7:
                View.slider_Level.value = 0.35f;
                PlayerPrefs.SetFloat("level", 0.35f);
                break;
            case 8:
                View.slider_Level.value = 0.4f;
                PlayerPrefs.SetFloat("level", 0.4f);
                break;
            case 9:
                // The odd literals here and at levels 13 and 18 are the nearest float values to
                // 0.45, 0.65 and 0.9, so the slider matches the stored figure to float precision.
                View.slider_Level.value = 0.45000002f;
                PlayerPrefs.SetFloat("level", 0.45f);
                break;
            case 10:
                View.slider_Level.value = 0.5f;
                PlayerPrefs.SetFloat("level", 0.5f);
                break;
            case 11:
                View.slider_Level.value = 0.55f;
                PlayerPrefs.SetFloat("level", 0.55f);
                break;
            case 12:
                View.slider_Level.value = 0.6f;
                PlayerPrefs.SetFloat("level", 0.6f);
                break;
            case 13:
                View.slider_Level.value = 0.65000004f;
                PlayerPrefs.SetFloat("level", 0.65f);
                break;
            case 14:
                View.slider_Level.value = 0.7f;
                PlayerPrefs.SetFloat("level", 0.7f);
                break;
            case 15:
                View.slider_Level.value = 0.75f;
                PlayerPrefs.SetFloat("level", 0.75f);
                break;
            case 16:
                View.slider_Level.value = 0.8f;
                PlayerPrefs.SetFloat("level", 0.8f);
                break;
            case 17:
                View.slider_Level.value = 0.85f;
                PlayerPrefs.SetFloat("level", 0.85f);
                break;
            case 18:
                View.slider_Level.value = 0.90000004f;
                PlayerPrefs.SetFloat("level", 0.9f);
                break;
            case 19:
                View.slider_Level.value = 0.95f;
                PlayerPrefs.SetFloat("level", 0.95f);
                break;
            case 20:
                View.slider_Level.value = 1.00f;
                PlayerPrefs.SetFloat("level", 1f);
                break;
            default:
                break;
        }
    }
    public void OnClickEvaluate()
    {
        AudioController._instance.PlayMusic(5);
        View.EvaluatePanel.SetActive(true);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    public void OnClickCloseEvaluate()
    {
        AudioController._instance.PlayMusic(5);
        View.EvaluatePanel.SetActive(false);
    }

    /// <summary>
    /// Grants the review reward once. It hides the review button, adds a fixed amount, opens the
    /// store review page and records the claim. A later click, with the flag already 1, only plays
    /// the click sound.
    /// </summary>
    public void OnClickGoEvaluate()
    {
        AudioController._instance.PlayMusic(5);
        CanClaimEvaluate(PlayerPrefs.GetInt("evaluate"));

        if (evaluate == true)
        {
            // The button is hidden before the money is granted, so a second tap during the same
            // frame cannot reach it again through the UI.
            View.ButtonEvaluate.SetActive(false);
          
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(new Number("888888"), OperationMode.Add, -1);
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[39].CodeString[SaveData.Instance.Language] + new Number("888888"));
            // The store page opens after the money is granted, so the reward does not depend on
            // the player actually posting a review.
            Application.OpenURL("https://www.taptap.com/app/YOUR_TAPTAP_APP_ID/review");

            PlayerPrefs.SetInt("evaluate", 1);
            
        }
    }
    public bool CanClaimEvaluate(int claimed)
    {
        if (claimed == 1)
        {
            evaluate = false;
        }
        else if (claimed == 0)
        {
            evaluate = true;

        }
        return evaluate;
    }
    bool menu = false;

    private Animator ani;
    public int i;
    /// <summary>
    /// Hides the random-event image and its button and shows the random panel. OnClickCloseRandom
    /// hides the panel but does not restore the image or button, so they stay hidden until other
    /// code shows them.
    /// </summary>
    public void OnClickRandom()
    {
        AudioController._instance.PlayMusic(5);
        View.img.gameObject.SetActive(false);
        View.btn_Randombtn.gameObject.SetActive(false);
        View.panelRandom.SetActive(true);

    }
    public void OnClickRead()
    {
        AudioController._instance.PlayMusic(5);
        View.panelRead.SetActive(true);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    public void OnClickBack1()
    {
        AudioController._instance.PlayMusic(5);
        View.panelRead.SetActive(false);
    }
    /// <summary>
    /// Speed-up ad bound to OnClickAd1 (ad slot 6). OnClickAd below is identical apart from using
    /// slot 5. Both add 600 to SpeedUpTotalTime and count the ad on GameManager.
    /// </summary>
    public void OnClickAd1()
    {
      AudioController._instance.PlayMusic(5);


        // The Animator is fetched before the ad plays, and the callback uses this captured
        // reference when the ad completes.
        Animator ani = View.speedAd.GetComponent<Animator>();
       
        AdsManager.Instance.ShowAD(6, () =>
        {
            MonoSingleton<GameManager>.Instance.i++;
            // Each completed ad extends SpeedUpTotalTime by another 600, so two ads in a row give
            // 1200. The remaining time is consumed elsewhere.
            SaveData.Instance.SpeedUpTotalTime += 600;
            MonoSingleton<GameManager>.Instance.SpeedAdNumber++;
            ani.SetBool("SpeedAdBool", true);
            View.text_AdTime.gameObject.SetActive(true);
            // Slot 4 of GetBuffList is marked active, and SettingViewHandler is refreshed right
            // after so its display picks up the new buff state.
            SaveData.Instance.GetBuffList[4] = true;
            MonoSingleton<UIManager>.Instance.GetHandler<SettingViewHandler>().UpdateSettingInfo();
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[20].CodeString[SaveData.Instance.Language]);
            View.CloseAnimator();

            // The speed-ad count label is refreshed last, after SpeedAdNumber was incremented in
            // this same callback.
            View.Txt_SpeedNumber.text = MonoSingleton<GameManager>.Instance.SpeedAdNumber.ToString();
        });
    }
    private void OnClickAd() {
        AudioController._instance.PlayMusic(5);
        Animator ani = View.speedAd.GetComponent<Animator>();
        AdsManager.Instance.ShowAD(5, () =>
        {
            MonoSingleton<GameManager>.Instance.i++;
            SaveData.Instance.SpeedUpTotalTime += 600;
            MonoSingleton<GameManager>.Instance.SpeedAdNumber++;
            ani.SetBool("SpeedAdBool", true);
            View.text_AdTime.gameObject.SetActive(true);
            SaveData.Instance.GetBuffList[4] = true;
            MonoSingleton<UIManager>.Instance.GetHandler<SettingViewHandler>().UpdateSettingInfo();
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[20].CodeString[SaveData.Instance.Language]);
            View.CloseAnimator();

            View.Txt_SpeedNumber.text = MonoSingleton<GameManager>.Instance.SpeedAdNumber.ToString();


        });
    }



    public void OnClickAchievement()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("AchievementView", false);
        MonoSingleton<UIManager>.Instance.GetHandler<AchievementViewHandler>().UpdateAllAchievement();
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }

    public void OnClickArchives()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("ArchiveView", false);
        MonoSingleton<UIManager>.Instance.GetHandler<ArchiveViewHandler>().UpdateAllArchive();
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    public void OnClickShare()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("OtherAppView", false);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    public void OnClickTask()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("TaskView", false);
        MonoSingleton<UIManager>.Instance.GetHandler<TaskViewHandler>().UpdateAllTask();
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }

    public void OnClickOffice()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("OfficeView", false);
        MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().UpdateAllOfficeInfo();
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }

    /// <summary>
    /// Caches the Animator on the hire button's "Button" child into the ani field. It is not called
    /// from within this class.
    /// </summary>
    void Start()
    {
       
        ani = View.btn_Hire.transform.Find("Button").GetComponent<Animator>();
    }
    /// <summary>
    /// Plays rewarded ad slot 7. Each completion lowers GameManager.Automatic by one and shows the
    /// new value. OnClickHire reads Automatic, where a lower number means more hire progress per
    /// click.
    /// </summary>
    public void OnClickAdAutomatic()
    {
        AdsManager.Instance.ShowAD(7, () =>
        {


            MonoSingleton<GameManager>.Instance.Automatic--;
            View.txt_AutomaticNumber.text = MonoSingleton<GameManager>.Instance.Automatic.ToString();

            // The button is disabled and the value persisted under "automatic" only when the count
            // reaches exactly 1. Intermediate values are not saved, and the disable is what stops
            // further decrements below 1.
            if (MonoSingleton<GameManager>.Instance.Automatic == 1)
            {
                View.btn_AdAutomatic.interactable = false;
                PlayerPrefs.SetInt("automatic", MonoSingleton<GameManager>.Instance.Automatic);
            }


        });
    }
    /// <summary>
    /// One hire tap. Unless every slot is filled, it advances the hire slider by an amount set by
    /// GameManager.Automatic. When the slider reaches 100 it resets and spawns an employee, and
    /// every tap also counts toward task 0.
    /// </summary>
    private void OnClickHire()

    {
        AudioController._instance.PlayMusic(5);

        // With no empty slot the tap ends here: no progress is added and the task count does not
        // move.
        if (GridIsFull())
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[21].CodeString[SaveData.Instance.Language]);
            return;
        }

        // These affordability checks only ever enable btn_Hire and never disable it. Below level 5
        // the bar is a fixed 1000, above it the highest employee level's Price.
        if (SaveData.Instance.MaxEmployeeLevel <= 4)
        {
            if (SaveData.Instance.Money >= new Number("1000"))
            {
                View.btn_Hire.interactable = true;
            }
        }
        else if (SaveData.Instance.MaxEmployeeLevel > 4 && SaveData.Instance.Money >= SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel].Price)
        {
            View.btn_Hire.interactable = true;
        }

        //判断出现员工进度
        if (MonoSingleton<GameManager>.Instance.Automatic == 5)
        {
            View.slider_Hire.value += 20;
        }
        else if (MonoSingleton<GameManager>.Instance.Automatic == 4)
        {
            View.slider_Hire.value += 25;
        }
        else if (MonoSingleton<GameManager>.Instance.Automatic == 3)
        {
            View.slider_Hire.value += 35;
        }
        else if (MonoSingleton<GameManager>.Instance.Automatic == 2)
        {
            View.slider_Hire.value += 50;
        }
        else if (MonoSingleton<GameManager>.Instance.Automatic == 1)
        {
            View.slider_Hire.value += 100;

        }

        // The slider drops straight to 0, so progress past 100 is not carried over to the next
        // employee.
        if (View.slider_Hire.value >= 100)
        {//判断出现滑动条满值后判断出现的员工

            View.slider_Hire.value = 0;
            // While MaxEmployeeLevel is 5 or lower the spawned employee is always
            // EmployeeDatas[0], at no cost.
            if (SaveData.Instance.MaxEmployeeLevel - 5 <= 0)
            {//从第一个员工开始出现

                CreateEmployee(SaveData.Instance.EmployeeDatas[0]);
            }
            else if (SaveData.Instance.MaxEmployeeLevel - 5 > 0)
            {

                // Above level 5 the spawn is six levels below the highest reached, and it costs
                // that employee's Price. For example, MaxEmployeeLevel 8 gives EmployeeDatas[2].
                // When money is short only message 22 shows, and the slider progress is already
                // lost.
                if (SaveData.Instance.Money < SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel - 6].Price)
                {//金额不足弹出提示信息

                    MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[22].CodeString[SaveData.Instance.Language]);
                }
                else if (SaveData.Instance.Money >= SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel - 6].Price)
                {
                    // Money is deducted with -1 before CreateEmployee runs, after a balance check,
                    // so the total cannot go below the price here.
                    UpdateMoney(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel - 6].Price, OperationMode.Subtract, -1);
                    CreateEmployee(SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel - 6]);
                }
            }
        }
        // Task 0 counts taps up to a cap of 20, whether or not an employee was produced this time.
        if (SaveData.Instance.TaskList[0] < 20)
        {
            SaveData.Instance.TaskList[0] += 1;

        }
    }

    public void OnClickMoney()
    {
        AudioController._instance.PlayMusic(5);
        MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[22].CodeString[SaveData.Instance.Language]);

    }

    public void OnClickBuy()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("BuyView", false);
        Debug.LogError("222222");
        MonoSingleton<UIManager>.Instance.GetHandler<BuyViewHandler>().UpdateAllEmployeeInfo();
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    public Rect ReturnSafeArea()
    {
        return Screen.safeArea;
    }

    /// <summary>
    /// Moves from the main screen into the map: the map view tweens to local Y 0 over 0.2 s while
    /// this view slides down by four safe-area heights over 0.8 s, so it ends well off screen.
    /// </summary>
    private void OnClickEnter()
    {

        AudioController._instance.PlayMusic(5);

        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.transform.DOLocalMoveY(0, 0.2f);



        if (ReturnSafeArea().height == 1080)
        {

            // Both branches move the view by the same amount: -height × 4 of the current safe
            // area, for example -4320 at a height of 1080.
            View.transform.DOLocalMoveY(-ReturnSafeArea().height * 4, 0.8f);

        }
        else
        {

            View.transform.DOLocalMoveY(-ReturnSafeArea().height * 4, 0.8f);
        }
        // Adding zero hearts makes the map handler refresh its heart display without changing the
        // count.
        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().UpdateHeart(Number.Zero, OperationMode.Add);

    }

    /// <summary>
    /// Endless fireworks loop that runs until the coroutine is stopped. Each pass spawns one
    /// firework prefab under the container, waits, destroys it and pauses before the next.
    /// </summary>
    public IEnumerator FireWorks()
    {
        while (true)
        {
            // Integer Random.Range excludes the maximum, so x falls in -400 to 399 and y in -100
            // to 849, in local coordinates of FireworkContainer.
            Vector3 pos = new Vector3(UnityEngine.Random.Range(-400, 400), UnityEngine.Random.Range(-100, 850), 0);

            GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Armature/FireWorksArmature"), View.FireworkContainer.transform);
            go.transform.localPosition = pos;
            // The scale is a whole number from 20 to 79, applied on x and y only, so z stays 1.
            int scale = UnityEngine.Random.Range(20, 80);
            go.transform.localScale = new Vector3(scale, scale, 1);

            // A firework lives 0.5 to 2 s. The gap that follows (0.1 to 0.5 s) starts after it is
            // destroyed, so at most one exists at a time.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 2f));
            GameObject.Destroy(go);
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));

        }
    }

    /// <summary>
    /// Tapping building 0. A locked building (level 0) opens the office screen so it can be bought.
    /// An unlocked one shows its collect mask with the amount collected so far. Building02 to
    /// Building05 follow the same pattern for indexes 1 to 4.
    /// </summary>
    private void OnClickBuilding01()
    {
        AudioController._instance.PlayMusic(5);

        if (SaveData.Instance.Buildings[0].buildingLv == 0)
        {
            View.ChangeUI("OfficeView", false);
            MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().UpdateAllOfficeInfo();
            return;
        }
        View.go_Mask_01.SetActive(true);
        // The label is filled when the mask opens and is not updated live while it stays open.
        // UpdateMoneyCollection also writes text_MoneyText_Gathers, which may be these same
        // labels.
        View.text_MoneyText_Gather_01.text = SaveData.Instance.MoneyCollectionList[0].ToString();
    }
    private void OnClickBuilding02()
    {
        AudioController._instance.PlayMusic(5);

        if (SaveData.Instance.Buildings[1].buildingLv == 0)
        {
            View.ChangeUI("OfficeView", false);
            MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().UpdateAllOfficeInfo();
            return;
        }
        View.go_Mask_02.SetActive(true);
        View.text_MoneyText_Gather_02.text = SaveData.Instance.MoneyCollectionList[1].ToString();
    }
    private void OnClickBuilding03()
    {
        AudioController._instance.PlayMusic(5);

        if (SaveData.Instance.Buildings[2].buildingLv == 0)
        {
            View.ChangeUI("OfficeView", false);
            MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().UpdateAllOfficeInfo();
            return;
        }
        View.go_Mask_03.SetActive(true);
        View.text_MoneyText_Gather_03.text = SaveData.Instance.MoneyCollectionList[2].ToString();
    }
    private void OnClickBuilding04()
    {
        AudioController._instance.PlayMusic(5);

        if (SaveData.Instance.Buildings[3].buildingLv == 0)
        {
            View.ChangeUI("OfficeView", false);
            MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().UpdateAllOfficeInfo();
            return;
        }
        View.go_Mask_04.SetActive(true);
        View.text_MoneyText_Gather_04.text = SaveData.Instance.MoneyCollectionList[3].ToString();
    }
    private void OnClickBuilding05()
    {
        AudioController._instance.PlayMusic(5);

        if (SaveData.Instance.Buildings[4].buildingLv == 0)
        {
            View.ChangeUI("OfficeView", false);
            MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().UpdateAllOfficeInfo();
            return;
        }
        View.go_Mask_05.SetActive(true);
        View.text_MoneyText_Gather_05.text = SaveData.Instance.MoneyCollectionList[4].ToString();
    }

    /// <summary>
    /// Closes building 0's collect mask without collecting. The earned amount stays in
    /// MoneyCollectionList[0].
    /// </summary>
    private void OnClickBack_01()
    {
        AudioController._instance.PlayMusic(5);
        View.go_Mask_01.SetActive(false);
    }
    private void OnClickBack_02()
    {
        AudioController._instance.PlayMusic(5);

        View.go_Mask_02.SetActive(false);
    }
    private void OnClickBack_03()
    {
        AudioController._instance.PlayMusic(5);

        View.go_Mask_03.SetActive(false);
    }
    private void OnClickBack_04()
    {
        AudioController._instance.PlayMusic(5);

        View.go_Mask_04.SetActive(false);
    }
    private void OnClickBack_05()
    {
        AudioController._instance.PlayMusic(5);

        View.go_Mask_05.SetActive(false);
    }

    /// <summary>
    /// Opens the top-up screen and has its handler refresh hearts by adding zero, so the shown
    /// count is current on entry.
    /// </summary>
    private void OnClickTopUp()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("TopUpView", false);
        MonoSingleton<UIManager>.Instance.GetHandler<TopUpViewHandler>().UpdateHeart(Number.Zero, OperationMode.Add);
    }

    /// <summary>
    /// Collects building 0. Passing index 0 as fromPosition makes UpdateMoney launch the
    /// flying-gold animation from that building's label rather than changing the total itself.
    /// MoneyCollectionList is not cleared here.
    /// </summary>
    private void OnClickCollect_01()
    {
        AudioController._instance.PlayMusic(5);


        UpdateMoney(SaveData.Instance.MoneyCollectionList[0], OperationMode.Add, 0);
        View.go_Mask_01.SetActive(false);
        // Task 3 counts collections from any building, capped at 5. All five collect handlers
        // raise the same counter.
        if (SaveData.Instance.TaskList[3] < 5)
        {
            SaveData.Instance.TaskList[3] += 1;

        }
    }
    private void OnClickCollect_02()
    {
        AudioController._instance.PlayMusic(5);

        UpdateMoney(SaveData.Instance.MoneyCollectionList[1], OperationMode.Add, 1);
        View.go_Mask_02.SetActive(false);
        if (SaveData.Instance.TaskList[3] < 5)
        {
            SaveData.Instance.TaskList[3] += 1;

        }
    }
    private void OnClickCollect_03()
    {
        AudioController._instance.PlayMusic(5);


        UpdateMoney(SaveData.Instance.MoneyCollectionList[2], OperationMode.Add, 2);
        View.go_Mask_03.SetActive(false);
        if (SaveData.Instance.TaskList[3] < 5)
        {
            SaveData.Instance.TaskList[3] += 1;

        }
    }
    private void OnClickCollect_04()
    {
        AudioController._instance.PlayMusic(5);


        UpdateMoney(SaveData.Instance.MoneyCollectionList[3], OperationMode.Add, 3);
        View.go_Mask_04.SetActive(false);
        if (SaveData.Instance.TaskList[3] < 5)
        {
            SaveData.Instance.TaskList[3] += 1;

        }
    }
    private void OnClickCollect_05()
    {
        AudioController._instance.PlayMusic(5);

        UpdateMoney(SaveData.Instance.MoneyCollectionList[4], OperationMode.Add, 4);
        View.go_Mask_05.SetActive(false);
        if (SaveData.Instance.TaskList[3] < 5)
        {
            SaveData.Instance.TaskList[3] += 1;

        }
    }
    /// <summary>
    /// Opens the daily reward screen after refreshing its handler, then shows interstitial slot 1
    /// without the one-in-two roll.
    /// </summary>
    private void OnClickDailyReward()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("DailyView", false);
        MonoSingleton<UIManager>.Instance.GetHandler<DailyViewHandler>().UpdateAllDailyInfo();
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    private void OnClickRoulette()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("RouletteView", false);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    private void OnClickTopTen()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("TopTenView", false);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    private void OnClickProfile()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("ProfileView", false);
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }
    private void OnClickSetting()
    {
        AudioController._instance.PlayMusic(5);
        View.ChangeUI("SettingView", false);
        MonoSingleton<UIManager>.Instance.GetHandler<SettingViewHandler>().UpdateSettingInfo();
        AdsManager.Instance.ShowIntersititialAd(1);
        int rand = UnityEngine.Random.Range(0, 2);
    }

    /// <summary>
    /// Single entry point for total money. With fromPosition -1 it adds or subtracts directly and
    /// pulses both total labels. With a building index it only starts a gold animation. Achievement
    /// thresholds are checked on every call.
    /// </summary>
    public void UpdateMoney(Number money, OperationMode mode, int fromPosition = -1)
    {
        // Subtraction is not bounds-checked here. Callers such as OnClickHire and BuyEmployee
        // compare Money to the price first, which keeps the total from going negative.
        if (fromPosition == -1)//代表是从收集金币到总钱数
        {
            switch (mode)
            {
                case OperationMode.Add:
                    SaveData.Instance.Money = SaveData.Instance.Money + money;
                    break;
                case OperationMode.Subtract:
                    SaveData.Instance.Money = SaveData.Instance.Money - money;
                    break;
            }
            // The pulse jumps the label to 1.2 scale and DOTween shrinks it back to 1 over 0.2 s.
            // The map's gold label gets the same pulse, so both totals stay in step.
            View.text_MoneyText_All.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            View.text_MoneyText_All.transform.DOScale(Vector3.one, 0.2f);
            View.text_MoneyText_All.text = SaveData.Instance.Money.ToString();
            MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.GoldAllText.transform.localScale = new Vector3(1.2f, 1.2f, 1);
            MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.GoldAllText.transform.DOScale(Vector3.one, 0.2f);
            MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.GoldAllText.text = SaveData.Instance.Money.ToString();
        }
        else if (fromPosition > -1 && fromPosition < GameDefines.DEFAULT_BUILDINGS_COUNT && money != Number.Zero)
        {
            // Reached only for indexes 0 to DEFAULT_BUILDINGS_COUNT − 1 with a non-zero amount. A
            // zero collection produces no animation, and any other fromPosition value skips both
            // branches.
            GoldController gold = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/GoldItem"), View.GoldContent).GetComponent<GoldController>();
            // The gold item flies from that building's money label to GoldEndPos and receives the
            // building index and an empty Number, not the collected amount.
            gold.GoldUpAnim(View.text_MoneyTexts[fromPosition].transform, View.GoldEndPos, fromPosition, new Number());
        }

        // Achievement checks use strict greater-than on the post-update total. They set fixed
        // values and never lower them, so crossing a threshold again is harmless.
        if (SaveData.Instance.Money > new Number("10000000"))
        {
            SaveData.Instance.AchievementList[1] = 5;
        }
        if (SaveData.Instance.Money > new Number("10000000000"))
        {
            SaveData.Instance.AchievementList[7] = 1;
        }
        if (SaveData.Instance.Money > new Number("100000000000000000"))
        {
            SaveData.Instance.AchievementList[8] = 1;
        }
    }
    /// <summary>
    /// 参数1:获取金额，参数2：建筑索引
    /// </summary>
    /// <param name="money"></param>
    /// <param name="index"></param>
    public void UpdateMoneyCollection(Number money, int index, Transform startPos = null)
    {
        // Locked buildings (level 0) accumulate nothing. Their label is replaced with localized
        // string 0 and the method returns before touching MoneyCollectionList.
        if (SaveData.Instance.Buildings[index].buildingLv == 0)
        {
            View.text_MoneyTexts[index].text = SaveData.Instance.CodeStringDatas[0].CodeString[SaveData.Instance.Language];
            return;
        }
        // With no start transform the amount is added at once and capped at maxGoldNum. For
        // example, a cap of 500 with 480 stored plus 50 stores 500, and the extra 30 is lost.
        if (startPos == null)//直接相加
        {
            SaveData.Instance.MoneyCollectionList[index] += money;
            // The cap is applied after adding, so the list never holds more than maxGoldNum once
            // this method returns, for any amount.
            if (SaveData.Instance.MoneyCollectionList[index] >= SaveData.Instance.Buildings[index].maxGoldNum)
            {
                SaveData.Instance.MoneyCollectionList[index] = SaveData.Instance.Buildings[index].maxGoldNum;
            }
            View.text_MoneyTexts[index].transform.localScale = new Vector3(1.2f, 1.2f, 1);
            View.text_MoneyTexts[index].transform.DOScale(Vector3.one, 0.2f);
            View.text_MoneyText_Gathers[index].transform.localScale = new Vector3(1.2f, 1.2f, 1);
            View.text_MoneyText_Gathers[index].transform.DOScale(Vector3.one, 0.2f);
            View.text_MoneyTexts[index].text = (SaveData.Instance.MoneyCollectionList[index]).ToString();
            View.text_MoneyText_Gathers[index].text = (SaveData.Instance.MoneyCollectionList[index]).ToString();
        }
        else//从位置移动动画
        {
            // With a start transform the gold flies from there to the building button instead. The
            // position code is index + DEFAULT_BUILDINGS_COUNT, which keeps it apart from the 0 to
            // count−1 codes UpdateMoney uses for building-to-total flights.
            GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/GoldItem2"), View.GoldContent).GetComponent<GoldController>().GoldUpAnim(startPos, View.btn_Buildings[index].transform, index + GameDefines.DEFAULT_BUILDINGS_COUNT, money);
        }

    }
    /// <summary>
    /// Adds experience and levels up at most once per call. Leftover experience carries over, a new
    /// employee slot is created when below MAX_GRID_COUNT, and the level slider is reset to the new
    /// level's threshold.
    /// </summary>
    public void UpdateLevel(int exp)
    {
        // Experience is added before the threshold test. UpdateLevel(0), used by InitUI, only
        // refreshes the slider and labels.
        SaveData.Instance.Exp += exp;


        // When the safe area is exactly 1080 tall, leveling stops at level 11: the threshold test
        // is skipped there while Exp keeps growing. Other heights have no level cap in this
        // method.
        if (ReturnSafeArea().height == 1080)
        {
            if (SaveData.Instance.Level != 11)
            {
                // LevelDatas is zero-based while Level starts at 1, so level N reads entry N−1.
                // Level must stay within the table or this indexing throws.
                if (SaveData.Instance.Exp >= DataManager.LevelDatas[SaveData.Instance.Level - 1].Exp)
                {
                    // The leftover is taken against slider_Lv.maxValue, which the previous call
                    // set to this same threshold. For example, a threshold of 100 with Exp 120
                    // moves to the next level with Exp 20.
                    int leftoverExp = (int)(SaveData.Instance.Exp - View.slider_Lv.maxValue);
                    SaveData.Instance.Level++;
                    SaveData.Instance.Exp = leftoverExp;

                    // Each level-up adds one employee slot until the dictionary reaches
                    // MAX_GRID_COUNT. ChangeGridConstraintCount is empty, so the column count is
                    // actually adjusted inside CreateGrid.
                    if (SaveData.Instance.Employees.Count < GameDefines.MAX_GRID_COUNT)
                    {
                        CreateGrid();
                        ChangeGridConstraintCount(SaveData.Instance.Employees.Count + 1);
                    }
                }

            }
        }


        else
        {
            if (SaveData.Instance.Exp >= DataManager.LevelDatas[SaveData.Instance.Level - 1].Exp)
            {
                int leftoverExp = (int)(SaveData.Instance.Exp - View.slider_Lv.maxValue);
               
                SaveData.Instance.Level++;
                SaveData.Instance.Exp = leftoverExp;

                if (SaveData.Instance.Employees.Count < GameDefines.MAX_GRID_COUNT)
                {
                    CreateGrid();
                    ChangeGridConstraintCount(SaveData.Instance.Employees.Count + 1);
                }
            }
        }

        // The slider's maximum is rewritten to the new level's threshold after any level-up. The
        // next call's leftover calculation depends on this.
        View.slider_Lv.maxValue = DataManager.LevelDatas[SaveData.Instance.Level - 1].Exp;
        View.slider_Lv.value = SaveData.Instance.Exp;
        View.Text_Lv.text = (SaveData.Instance.Level).ToString();

        // From level 5 on, the button into the map view is switched on.
        if (SaveData.Instance.Level >= 5)
        {
            View.btn_Enter.gameObject.active = true;
        }
    }

    /// <summary>
    /// Refreshes the total and all five building collection labels by adding zero. It assumes the
    /// default of five buildings, matching the five explicit indexes.
    /// </summary>
    public void UpdateUI()
    {
        UpdateMoney(Number.Zero, OperationMode.Add, -1);
        UpdateMoneyCollection(Number.Zero, 0);
        UpdateMoneyCollection(Number.Zero, 1);
        UpdateMoneyCollection(Number.Zero, 2);
        UpdateMoneyCollection(Number.Zero, 3);
        UpdateMoneyCollection(Number.Zero, 4);
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    public void InitUI()
    {
        // Start-up order matters: UpdateLevel(0) sets slider_Lv.maxValue before any real
        // experience is added, then the money labels, then the grids, then layout tweaks that
        // depend on screen size.
        UpdateLevel(0);
        UpdateMoney(Number.Zero, OperationMode.Add, -1);
        UpdateMoneyCollection(Number.Zero, 0);
        UpdateMoneyCollection(Number.Zero, 1);
        UpdateMoneyCollection(Number.Zero, 2);
        UpdateMoneyCollection(Number.Zero, 3);
        UpdateMoneyCollection(Number.Zero, 4);
        // Builds one grid per saved employee. Calling InitUI again instantiates a second set,
        // since existing grids are not cleared first.
        InitGrids();

        Debug.Log(ReturnSafeArea().height);

        // Two columns for up to two employees, otherwise three. CreateGrid applies the same rule
        // as slots are added later.
        if (SaveData.Instance.Employees.Count <= 2)
        {
            View.GridContent.GetComponent<GridLayoutGroup>().constraintCount = 2;
        }
        else
        {
            View.GridContent.GetComponent<GridLayoutGroup>().constraintCount = 3;
        }
        // Layout is adjusted only for exact safe-area heights of 1920, 2280 and 1080 through float
        // equality. A 2160-tall area, or any height not in this list, keeps the prefab layout.
        if (ReturnSafeArea().height != 2160.00f)
        {
            if (ReturnSafeArea().height == 1920.00f)
            {

                // On a 1920-tall area the map's heart and gold icons and labels are moved to y
                // 910. The 2280 and 1080 cases below use y 990 and y 720 with the same x values.
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.MapHeartImg.transform.localPosition = new Vector3(380, 910, 0);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.heartAllText.transform.localPosition = new Vector3(400, 910, 0);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.MapGoldImg.transform.localPosition = new Vector3(-480, 910, 0);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.GoldAllText.transform.localPosition = new Vector3(-204, 910, 0);

            }
            else if (ReturnSafeArea().height == 2280.00f)
            {

                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.MapHeartImg.transform.localPosition = new Vector3(380, 990, 0);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.heartAllText.transform.localPosition = new Vector3(400, 990, 0);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.MapGoldImg.transform.localPosition = new Vector3(-480, 990, 0);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.GoldAllText.transform.localPosition = new Vector3(-204, 990, 0);

            }
            else if (ReturnSafeArea().height == 1080)
            {

                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.MapHeartImg.transform.localPosition = new Vector3(380, 720, 0);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.heartAllText.transform.localPosition = new Vector3(400, 720, 0);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.MapGoldImg.transform.localPosition = new Vector3(-480, 720, 0);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.GoldAllText.transform.localPosition = new Vector3(-204, 720, 0);

                // On the short 1080 layout, four map children (indexes 10, 13, 15 and 17 under
                // child 0/1) are hidden by position. Reordering the map prefab changes which
                // elements disappear.
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.transform.GetChild(0).GetChild(1).GetChild(10).gameObject.SetActive(false);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.transform.GetChild(0).GetChild(1).GetChild(13).gameObject.SetActive(false);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.transform.GetChild(0).GetChild(1).GetChild(15).gameObject.SetActive(false);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.transform.GetChild(0).GetChild(1).GetChild(17).gameObject.SetActive(false);
                // Several full-screen views are shrunk to 0.8 while their first child is enlarged
                // to 1.3. The child ends at about 1.04 of its original size on x and y (0.8 ×
                // 1.3), so the outer frame shrinks more than its content.
                MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().View.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().View.transform.GetChild(0).localScale = new Vector3(1.3f, 1.3f, 0.8f);

                MonoSingleton<UIManager>.Instance.GetHandler<BuyViewHandler>().View.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                MonoSingleton<UIManager>.Instance.GetHandler<BuyViewHandler>().View.transform.GetChild(0).localScale = new Vector3(1.3f, 1.3f, 0.8f);

                MonoSingleton<UIManager>.Instance.GetHandler<BuffShopViewHandler>().View.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                MonoSingleton<UIManager>.Instance.GetHandler<BuffShopViewHandler>().View.transform.GetChild(0).localScale = new Vector3(1.3f, 1.3f, 0.8f);

                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().View.transform.localScale = new Vector3(0.8f, 0.8f, 1f);

            }
        }
    }

    /// <summary>
    /// Creates a grid object per saved employee and links them both ways: the grid's Container
    /// points at the employee record, and the record's Grid points back. UpdateGrids and
    /// CreateEmployee rely on this link.
    /// </summary>
    public void InitGrids()
    {
        foreach (var pair in SaveData.Instance.Employees)
        {
            GameObject go = GameObject.Instantiate(View.Grid, View.GridContent);
            // The wood backdrop is picked at random from View.sprite[0] to [2] (the integer max is
            // exclusive), so the sprite array needs at least three entries.
            go.transform.Find("Wood").GetComponent<Image>().sprite = View.sprite[UnityEngine.Random.Range(0, 3)];
            go.GetComponent<Grid>().Container = pair.Value;
            pair.Value.Grid = go.GetComponent<Grid>();
        }
        // With nine or more saved employees (Count + 1 ≥ 10) every grid is scaled to 0.8 and
        // spacing is tightened, with negative vertical spacing so rows overlap. CreateGrid repeats
        // this when it crosses the same count.
        if (SaveData.Instance.Employees.Count+ 1 >= 10)
        {
            for (int i = 0; i < View.GridContent.childCount; i++)
            {
                View.GridContent.GetChild(i).localScale = new Vector3(0.8f, 0.8f, 1);
            }
            View.GridContent.GetComponent<GridLayoutGroup>().spacing = new Vector2(133f, -35);
        }
    }

    /// <summary>
    /// Re-runs InitState on every grid. Each employee must already have its Grid set by InitGrids
    /// or CreateGrid, or this throws.
    /// </summary>
    public void UpdateGrids()
    {
        foreach (var pair in SaveData.Instance.Employees)
        {
            pair.Value.Grid.InitState();
        }
    }

    public void ChangeGridConstraintCount(int count)
    {
    }

    /// <summary>
    /// 参数1：通过创建的员工数据，作为预制体产生Grid
    /// </summary>
    /// <param name="data"></param>
    public void CreateEmployee(EmployeeData data)
    {


        // Fills the first empty slot, in the dictionary's enumeration order, with a copy of data
        // for free. The slot's gift box is shown and closed before the data is set and the grid
        // redrawn.
        foreach (var pair in SaveData.Instance.Employees)
        {
            if (pair.Value.HasData == false)
            {
                pair.Value.Grid.img_GiftBox.gameObject.SetActive(true);
                pair.Value.Grid.CloseGiftBox();
                pair.Value.SetData(data);
                pair.Value.Grid.InitState();
                return;
            }
        }
        // Reached only when no slot is empty. Localized message 21 is shown and nothing is
        // created, so the hire progress already spent is lost.
        MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[21].CodeString[SaveData.Instance.Language]);
    }

    /// <summary>
    /// 返回当前Grids的List是否已满
    /// </summary>
    public bool GridIsFull()
    {
        // Starts true and clears on the first empty slot without stopping early. An empty
        // Employees dictionary therefore reports full, which makes OnClickHire refuse to hire.
        bool isFull = true;
        foreach (var pair in SaveData.Instance.Employees)
        {
            if (pair.Value.HasData == false)
            {
                isFull = false;
            }
        }
        return isFull;
    }

    /// <summary>
    /// 员工的售价：表里的价格乘上这种猫买下后的花费系数（每买一次涨一次），商店显示、判断和扣钱都用它
    /// </summary>
    public Number PurchasePrice(EmployeeData data)
    {
        // The per-level rate defaults to 1 when this employee level has never been bought. The
        // result is Price × (rate + increment), which equals the rate the entry will hold after
        // this purchase.
        float rate = SaveData.Instance.catPurchasePrice.ContainsKey(data.Level) ? SaveData.Instance.catPurchasePrice[data.Level] : 1f;
        // For example, with Price 1000 and increment 0.1: the first purchase costs 1000 × 1.1 =
        // 1100, and after it the stored rate is 1.1, so the next one costs 1000 × 1.2 = 1200.
        return data.Price * (rate + SaveData.Instance.purchasePriceIncrement);
    }

    /// <summary>
    /// 花钱购买员工
    /// </summary>
    /// <param name="data"></param>
    public void BuyEmployee(EmployeeData data)
    {
        float priceRate = 1;
        // The price is fixed before the rate is bumped below, so the charged amount matches what
        // PurchasePrice showed in the shop.
        Number price = PurchasePrice(data);
        // A short balance stops here with message 22, before any slot search or rate change.
        if (SaveData.Instance.Money < price)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[22].CodeString[SaveData.Instance.Language]);
            return;
        }
        // The rate bump and the charge happen only inside the empty-slot branch. With all slots
        // taken, the purchase ends with message 21 and neither money nor price rate changes.
        foreach (var pair in SaveData.Instance.Employees)
        {
            if (pair.Value.HasData == false)
            {
                //每次购买后逐渐增加一定系数

                if (SaveData.Instance.catPurchasePrice.ContainsKey(data.Level))
                {
                    //如果已有keyi则增加
                    SaveData.Instance.catPurchasePrice[data.Level] += SaveData.Instance.purchasePriceIncrement;
                }
                else
                {
                    //如果没有就默认1
                    SaveData.Instance.catPurchasePrice[data.Level] = 1f + SaveData.Instance.purchasePriceIncrement;
                }
                priceRate = SaveData.Instance.catPurchasePrice[data.Level];//每种猫的花费
                Debug.Log(priceRate);
                Debug.LogWarning(data.Price);



                // Same slot-filling sequence as CreateEmployee, with the money subtracted (index
                // -1) between opening the gift box and setting the data.
                pair.Value.Grid.img_GiftBox.gameObject.SetActive(true);
                pair.Value.Grid.CloseGiftBox();
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(price, OperationMode.Subtract, -1);
                pair.Value.SetData(data);
                pair.Value.Grid.InitState();
                MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[23].CodeString[SaveData.Instance.Language] + data.Name[SaveData.Instance.Language]);
                return;
            }
        }

        // Reached only when money was enough but no slot is empty.
        MonoSingleton<UIManager>.Instance.GetHandler<MessageViewHandler>().ShowMessage(SaveData.Instance.CodeStringDatas[21].CodeString[SaveData.Instance.Language]);
    }

    /// <summary>
    /// Adds one empty employee slot: a new grid object, a new dictionary entry and a pop-in tween.
    /// It also applies the shrink and column rules for the new count.
    /// </summary>
    public void CreateGrid()
    {
        // This loads the Grid prefab from Resources rather than using View.Grid as InitGrids does,
        // so both sources must stay the same prefab for slots to look alike.
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/Grid"), View.GridContent);
        go.transform.Find("Wood").GetComponent<Image>().sprite = View.sprite[UnityEngine.Random.Range(0, 3)];
        // The new entry is read back by key Count − 1 right after AddEmployeeToDict, so employee
        // keys must run 0 to Count − 1 with the newest last.
        SaveData.Instance.AddEmployeeToDict();
        Grid grid = go.GetComponent<Grid>();
        grid.Container = SaveData.Instance.Employees[SaveData.Instance.Employees.Count - 1];
        SaveData.Instance.Employees[SaveData.Instance.Employees.Count - 1].Grid = grid;
        // The grid starts at zero scale and pops in after 0.3 s over 0.2 s with OutBack overshoot.
        // It ends at 0.8 once nine or more slots exist, otherwise at 1.
        go.transform.localScale = Vector3.zero;
        
        if (SaveData.Instance.Employees.Count + 1 >= 10)
        {
            go.transform.DOScale(new Vector3(0.8f, 0.8f, 1), 0.2f).SetDelay(0.3f).SetEase(Ease.OutBack);
        }
        else
        {
            go.transform.DOScale(new Vector3(1f, 1, 1), 0.2f).SetDelay(0.3f).SetEase(Ease.OutBack);
        }


        // Crossing nine slots also rescales every existing child to 0.8 and applies the tighter
        // spacing, the same rule InitGrids uses at start-up.
        if (SaveData.Instance.Employees.Count + 1 >= 10)
        {
            for (int i = 0; i < View.GridContent.childCount; i++)
            {
                View.GridContent.GetChild(i).localScale = new Vector3(0.8f, 0.8f, 1);
            }
            View.GridContent.GetComponent<GridLayoutGroup>().spacing = new Vector2(133f, -35);
        }
        // From three slots on the layout switches to three columns. It never switches back to two
        // here.
        if (SaveData.Instance.Employees.Count > 2)
        {
            View.GridContent.GetComponent<GridLayoutGroup>().constraintCount = 3;
        }
    }

    /// <summary>
    /// 提示玩家可以直接招募猫咪
    /// </summary>
    /// <returns></returns>
    public IEnumerator ReadyToHire()
    {
        // Endless hint loop that bounces the hire arrow while any slot is empty and hides it
        // otherwise. It checks again every 0.6 s while bouncing and every 1 s while hidden.
        while (true)
        {
            // hasEmptyGridToHire also shows the arrow as a side effect, so a hidden arrow
            // reappears as soon as a slot frees up.
            if (hasEmptyGridToHire())
            {
                // The bounce moves the arrow to local y 180 while squashing it to 0.8 tall, then
                // back to 160 at full height, each leg 0.3 s.
                View.arrow_Hire.transform.DOLocalMoveY(180, 0.3f);
                View.arrow_Hire.transform.DOScale(new Vector3(1, 0.8f, 1), 0.3f);
                yield return new WaitForSeconds(0.3f);
                View.arrow_Hire.transform.DOLocalMoveY(160, 0.3f);
                View.arrow_Hire.transform.DOScale(new Vector3(1, 1, 1), 0.3f);
                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                View.arrow_Hire.SetActive(false);
                yield return new WaitForSeconds(1f);
            }
        }
    }

    private bool hasEmptyGridToHire()
    {
        // Returns true on the first slot without data and turns the arrow on at the same time. The
        // arrow is only turned off by ReadyToHire.
        foreach (var pair in SaveData.Instance.Employees)
        {
            if (pair.Value.HasData == false)
            {
                View.arrow_Hire.SetActive(true);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 建筑物1金币已满提示
    /// </summary>
    /// <returns></returns>
    public IEnumerator FullBuilding_01()
    {
        // Endless loop for building 0. While its gold is full, the clock wobbles four times (0.2 s
        // each: −20°, +20°, 0°) and then rests 1 s. Otherwise the clock is hidden and checked
        // again after 1 s.
        while (true)
        {
            // FullGold also shows the clock when it returns true, so the clock turns back on as
            // soon as the building fills.
            if (FullGold(0))
            {
                for (int i = 0; i < 4; i++)
                {
                    View.Building_Clocks[0].transform.DORotate(new Vector3(0, 0, -20), 0.05f);
                    yield return new WaitForSeconds(0.05f);
                    View.Building_Clocks[0].transform.DORotate(new Vector3(0, 0, 20), 0.1f);
                    yield return new WaitForSeconds(0.1f);
                    View.Building_Clocks[0].transform.DORotate(new Vector3(0, 0, 0), 0.05f);
                    yield return new WaitForSeconds(0.05f);
                }
                yield return new WaitForSeconds(1f);
            }
            else
            {
                View.Building_Clocks[0].SetActive(false);
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// 建筑物2金币已满提示
    /// </summary>
    /// <returns></returns>
    public IEnumerator FullBuilding_02()
    {
        // Buildings 1 to 4 use a simpler wobble: −20° then +20°, 0.1 s each, repeating with no
        // rest while full. They share the hide-and-check-every-second branch with building 0.
        while (true)
        {
            if (FullGold(1))
            {
                View.Building_Clocks[1].transform.DORotate(new Vector3(0, 0, -20), 0.1f);
                yield return new WaitForSeconds(0.1f);
                View.Building_Clocks[1].transform.DORotate(new Vector3(0, 0, 20), 0.1f);
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                View.Building_Clocks[1].SetActive(false);
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// 建筑物3金币已满提示
    /// </summary>
    /// <returns></returns>
    public IEnumerator FullBuilding_03()
    {
        while (true)
        {
            if (FullGold(2))
            {
                View.Building_Clocks[2].transform.DORotate(new Vector3(0, 0, -20), 0.1f);
                yield return new WaitForSeconds(0.1f);
                View.Building_Clocks[2].transform.DORotate(new Vector3(0, 0, 20), 0.1f);
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                View.Building_Clocks[2].SetActive(false);
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// 建筑物4金币已满提示
    /// </summary>
    /// <returns></returns>
    public IEnumerator FullBuilding_04()
    {
        while (true)
        {
            if (FullGold(3))
            {
                View.Building_Clocks[3].transform.DORotate(new Vector3(0, 0, -20), 0.1f);
                yield return new WaitForSeconds(0.1f);
                View.Building_Clocks[3].transform.DORotate(new Vector3(0, 0, 20), 0.1f);
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                View.Building_Clocks[3].SetActive(false);
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// 建筑物5金币已满提示
    /// </summary>
    /// <returns></returns>
    public IEnumerator FullBuilding_05()
    {
        while (true)
        {
            if (FullGold(4))
            {
                View.Building_Clocks[4].transform.DORotate(new Vector3(0, 0, -20), 0.1f);
                yield return new WaitForSeconds(0.1f);
                View.Building_Clocks[4].transform.DORotate(new Vector3(0, 0, 20), 0.1f);
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                View.Building_Clocks[4].SetActive(false);
                yield return new WaitForSeconds(1f);
            }
        }
    }

    //判断金币数是否为满值
    private bool FullGold(int index)
    {
        // Full means the collected amount has reached maxGoldNum and is above zero. A building
        // with an empty store never counts as full, even if its cap is zero.
        if (SaveData.Instance.MoneyCollectionList[index] >= SaveData.Instance.Buildings[index].maxGoldNum && SaveData.Instance.MoneyCollectionList[index] > Number.Zero)
        {
            // Showing the clock here is what re-enables it after the coroutine's else branch hid
            // it.
            View.Building_Clocks[index].SetActive(true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows the daily-reward badge unless a reward was already taken today. That is the case when
    /// the stored day equals the current weekday and the claim count is non-zero.
    /// </summary>
    public void UpdateDailyMessage()
    {
        // CurrentWeek is cast to int and compared with the stored value, so LastGetDairyDay must
        // be saved using the same numbering.
        if (((int)SaveData.Instance.CurrentWeek == SaveData.Instance.LastGetDairyDay) && SaveData.Instance.GetDairyCount != 0)
        {
            View.go_DailyMessage.SetActive(false);
        }
        else
        {
            View.go_DailyMessage.SetActive(true);
        }
    }
    /// <summary>
    /// Picks each of the five building button sprites from Resources: the locked art when
    /// buildingLv is 0, otherwise the unlocked variant, whose path adds a trailing "1".
    /// </summary>
    public void UpdateBuildings()
    {
        if (SaveData.Instance.Buildings[0].buildingLv == 0)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Building_01.GetComponent<Image>().sprite = Resources.Load<Sprite>("Materials/壶");
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Building_01.GetComponent<Image>().sprite = Resources.Load<Sprite>("Materials/壶1");
        }


        if (SaveData.Instance.Buildings[1].buildingLv == 0)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Building_02.GetComponent<Image>().sprite = Resources.Load<Sprite>("Materials/杯子2");
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Building_02.GetComponent<Image>().sprite = Resources.Load<Sprite>("Materials/杯子21");
        }


        if (SaveData.Instance.Buildings[2].buildingLv == 0)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Building_03.GetComponent<Image>().sprite = Resources.Load<Sprite>("Materials/杯子1");
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Building_03.GetComponent<Image>().sprite = Resources.Load<Sprite>("Materials/杯子11");
        }


        if (SaveData.Instance.Buildings[3].buildingLv == 0)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Building_04.GetComponent<Image>().sprite = Resources.Load<Sprite>("Materials/杯子4");
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Building_04.GetComponent<Image>().sprite = Resources.Load<Sprite>("Materials/杯子41");
        }


        if (SaveData.Instance.Buildings[4].buildingLv == 0)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Building_05.GetComponent<Image>().sprite = Resources.Load<Sprite>("Materials/杯子3");
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Building_05.GetComponent<Image>().sprite = Resources.Load<Sprite>("Materials/杯子31");
        }
    }

    /// <summary>
    /// Starts the first-run tutorial. It clears FirstGame so it does not start again on later
    /// loads, shows step 0, grants starting money and wires each step's button. Listeners are added
    /// on every call, so calling it twice doubles every step's actions.
    /// </summary>
    public void PlayerLead()
    {
        SaveData.Instance.FirstGame = false;
        View.LeadSteps[0].SetActive(true);

        // The starting grant goes straight into the total (fromPosition defaults to -1), so the
        // tutorial's hire and buy steps have money to spend.
        UpdateMoney(new Number("1100000"), OperationMode.Add);
        // Step 0's button is found by child path 0/2/1. Each press advances the tutorial count,
        // performs a real hire tap and adds 10 to the step's own slider, so ten presses reach
        // count 10 and move on to step 1.
        View.LeadSteps[0].transform.GetChild(0).transform.GetChild(2).transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
            OnClickHire();
            LeadSlider();
        });
        View.LeadSteps[1].transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
        });
        // Step 2 upgrades building 1 through the office handler, which gives the later collect
        // steps a building that produces gold.
        View.LeadSteps[2].transform.GetChild(0).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
            LeadBuildingLevelUp();
        });
        // Step 4 opens building 0's collect mask before advancing. Count 15 then shows step 5 and
        // hides that same mask.
        View.LeadSteps[4].transform.GetChild(0).transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickBuilding01();
            NextStep(TeachType.Normal);
        });
        // Step 5 advances and then collects building 0, starting the gold animation into the
        // total.
        View.LeadSteps[5].transform.GetChild(0).transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
            OnClickCollect_01();
        });
        View.LeadSteps[6].transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
        });
        View.LeadSteps[7].transform.GetChild(0).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
            // Step 7 makes a real purchase of the level-0 employee at the current price. It fails
            // with a message if money or slots have run out.
            BuyEmployee(SaveData.Instance.EmployeeDatas[0]);
        });
        View.LeadSteps[10].transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
            LeadNotificationClickClose();
        });
        View.LeadSteps[11].transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
        });
        // The last first-run step advances to count 24, which hides step 12, and then opens the
        // profile view.
        View.LeadSteps[12].transform.GetChild(0).transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
            View.ProfileView.SetActive(true);
        });
    }

    /// <summary>
    /// Second tutorial, for the first visit inside. It clears FirstGoInside, shows step 13 and
    /// wires steps 13 to 22. It relies on LeadPressCount having reached 24 in the first tutorial,
    /// because its transitions start at count 25.
    /// </summary>
    public void PlayerGoInsideLead()
    {
        SaveData.Instance.FirstGoInside = false;
        // Step 13's button advances to count 25 and calls OnClickEnter to slide into the map.
        View.LeadSteps[13].SetActive(true);
        View.LeadSteps[13].transform.GetChild(0).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
            OnClickEnter();
        });
        View.LeadSteps[14].transform.GetChild(0).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
        });
        View.LeadSteps[15].transform.GetChild(0).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            // Unlocking celebration slot 0 runs before the step changes, so the next panel appears
            // after the unlock.
            LeadUnlockCelebration();
            NextStep(TeachType.Normal);
        });
        View.LeadSteps[16].transform.GetChild(0).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            LeadUnlockMessageOff();
            NextStep(TeachType.Normal);
        });
        View.LeadSteps[17].transform.GetChild(0).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
        });
        View.LeadSteps[18].transform.GetChild(0).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            LeadStartCelebration();
            NextStep(TeachType.Normal);
        });
        View.LeadSteps[19].transform.GetChild(0).transform.GetChild(5).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
        });
        View.LeadSteps[20].transform.GetChild(0).transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
        });
        View.LeadSteps[21].transform.GetChild(0).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
        });
        // Step 21 has two buttons that both advance. Either one moves on at count 33.
        View.LeadSteps[21].transform.GetChild(0).transform.GetChild(3).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
        });
        View.LeadSteps[22].transform.GetChild(0).transform.GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
        {
            NextStep(TeachType.Normal);
        });
    }

    /// <summary>
    /// Every tutorial press comes through here. It raises the shared press count, flips the Store
    /// or Ad toggle for those types, and passes the new count to UpdateTeach. Only Normal presses
    /// change which panel is shown.
    /// </summary>
    public void NextStep(TeachType type)
    {
        // The count grows on every call, including Store and Ad, even though those types show
        // nothing. Mixing them in shifts which Normal press lands on each trigger value.
        LeadPressCount++;

        switch (type)
        {
            case TeachType.Store:
                Store = !Store;
                break;
            case TeachType.Ad:
                Ad = !Ad;
                break;
        }

        UpdateTeach(type, LeadPressCount);
    }

    public void UpdateTeach(TeachType type, int Count)
    {
        // Store and Ad, and any other type, return before the count checks, so only Normal
        // advances the panels.
        switch (type)
        {
            case TeachType.Normal:
                break;

            case TeachType.Store:
                return;

            case TeachType.Ad:
                return;

            default:
                return;
        }

        // Each trigger count hides the current step and shows the next. For example, count 10
        // swaps 0 for 1 and count 12 swaps 2 for 3. Counts 13 and 21 match nothing, so a press at
        // either leaves the panels as they are.
        if (Count == 10)
        {
            View.LeadSteps[0].SetActive(false);
            View.LeadSteps[1].SetActive(true);
        }
        if (Count == 11)
        {
            View.LeadSteps[1].SetActive(false);
            View.LeadSteps[2].SetActive(true);
        }
        if (Count == 12)
        {
            View.LeadSteps[2].SetActive(false);
            View.LeadSteps[3].SetActive(true);
        }
        // Count 14 leaves step 3 for step 4, and count 15 also closes building 0's collect mask,
        // which step 4 had opened.
        if (Count == 14)
        {
            View.LeadSteps[3].SetActive(false);
            View.LeadSteps[4].SetActive(true);
        }
        if (Count == 15)
        {
            View.LeadSteps[4].SetActive(false);
            View.LeadSteps[5].SetActive(true);
            View.go_Mask_01.SetActive(false);
        }
        if (Count == 16)
        {
            View.LeadSteps[5].SetActive(false);
            View.LeadSteps[6].SetActive(true);
        }
        if (Count == 17)
        {
            View.LeadSteps[6].SetActive(false);
            View.LeadSteps[7].SetActive(true);
        }
        if (Count == 18)
        {
            View.LeadSteps[7].SetActive(false);
            View.LeadSteps[8].SetActive(true);
        }
        if (Count == 19)
        {
            View.LeadSteps[8].SetActive(false);
            View.LeadSteps[9].SetActive(true);
        }
        if (Count == 20)
        {
            View.LeadSteps[9].SetActive(false);
            View.LeadSteps[10].SetActive(true);
        }
        if (Count == 22)
        {
            View.LeadSteps[10].SetActive(false);
            View.LeadSteps[11].SetActive(true);
        }
        if (Count == 23)
        {
            View.LeadSteps[11].SetActive(false);
            View.LeadSteps[12].SetActive(true);
        }
        // Count 24 hides step 12 without showing another panel. This ends the first tutorial, and
        // PlayerGoInsideLead picks up at 25.
        if (Count == 24)
        {
            View.LeadSteps[12].SetActive(false);
        }
        if (Count == 25)
        {
            View.LeadSteps[13].SetActive(false);
            View.LeadSteps[14].SetActive(true);
        }
        if (Count == 26)
        {
            View.LeadSteps[14].SetActive(false);
            View.LeadSteps[15].SetActive(true);
        }
        if (Count == 27)
        {
            View.LeadSteps[15].SetActive(false);
            View.LeadSteps[16].SetActive(true);
        }
        if (Count == 28)
        {
            View.LeadSteps[16].SetActive(false);
            View.LeadSteps[17].SetActive(true);
        }
        if (Count == 29)
        {
            View.LeadSteps[17].SetActive(false);
            View.LeadSteps[18].SetActive(true);
        }
        if (Count == 30)
        {
            View.LeadSteps[18].SetActive(false);
            View.LeadSteps[19].SetActive(true);
        }
        if (Count == 31)
        {
            View.LeadSteps[19].SetActive(false);
            View.LeadSteps[20].SetActive(true);
        }
        if (Count == 32)
        {
            View.LeadSteps[20].SetActive(false);
            View.LeadSteps[21].SetActive(true);
        }
        if (Count == 33)
        {
            View.LeadSteps[21].SetActive(false);
            View.LeadSteps[22].SetActive(true);
        }
        // Counts 34 and 35 only hide panels, including step 23, which these transitions never
        // show, and step 24. Count 34 ends the second tutorial.
        if (Count == 34)
        {
            View.LeadSteps[22].SetActive(false);
            View.LeadSteps[23].SetActive(false);
        }
        if (Count == 35)
        {
            View.LeadSteps[23].SetActive(false);
            View.LeadSteps[24].SetActive(false);
        }
    }

    /// <summary>
    /// Selects what a tutorial press does: Normal moves through the panels, while Store and Ad only
    /// flip their toggles.
    /// </summary>
    public enum TeachType
    {
        Normal,
        Store,
        Ad
    }

    /// <summary>
    /// Tutorial press counter shared by both tutorials. It starts at 0 and is never reset here, so
    /// the second tutorial's thresholds assume the first one ran to the end.
    /// </summary>
    public int LeadPressCount = 0;
    public bool Store = false;
    public bool Ad = false;

    /// <summary>
    /// Calls the office screen's first building upgrade, the same action as the player pressing
    /// that upgrade button.
    /// </summary>
    private void LeadBuildingLevelUp()
    {
        MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().OnClickLevelUP_01();
    }

    private void LeadSlider()
    {
        // Adds 10 to the slider on step 0's child path 0/2/0. Ten presses add 100, which lines up
        // with the count-10 transition that leaves step 0.
        View.LeadSteps[0].transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).GetComponent<Slider>().value += 10;
    }
    private void LeadCelebrationPanel()
    {

    }

    /// <summary>
    /// Unlocks celebration slot 0 through the celebration screen's lock-button handler.
    /// </summary>
    private void LeadUnlockCelebration()
    {
        MonoSingleton<UIManager>.Instance.GetHandler<CelebrationViewHandler>().OnClickLockBtn(0);
    }

    /// <summary>
    /// Closes the celebration notification through its handler, as the player's close tap would.
    /// </summary>
    private void LeadUnlockMessageOff()
    {
        MonoSingleton<UIManager>.Instance.GetHandler<CeleNotificationViewHandler>().OnClickClose();
    }

    /// <summary>
    /// Rolls the first celebration's rewards as base × (1 + r), with r a float from 0 to 0.5. For
    /// example, a base of 1000 with r = 0.2 gives 1200. The map view then starts celebration 0.
    /// </summary>
    private void LeadStartCelebration()
    {
        // Gold and hearts use separate random draws, so they can land at different points in their
        // ranges.
        SaveData.Instance.CelebrationGoldReward = DataManager.CelebrationDatas[0].GoldReward * UnityEngine.Random.Range(0f, 0.5f) + DataManager.CelebrationDatas[0].GoldReward;
        SaveData.Instance.CelebrationHeartReward = DataManager.CelebrationDatas[0].HeartReward * UnityEngine.Random.Range(0f, 0.5f) + DataManager.CelebrationDatas[0].HeartReward;
        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.OnCelebrationStart(0);
    }

    /// <summary>
    /// Closes the notification view through the view's own close method, not through a handler
    /// method.
    /// </summary>
    private void LeadNotificationClickClose()
    {
        MonoSingleton<UIManager>.Instance.GetHandler<NotificationViewHandler>().View.OnClickClose();
    }
}
