/*
 * Drives the main game scene. Start opens every view through UIManager, restores values kept in
 * PlayerPrefs and SaveData, places the map view against the safe area and starts the building,
 * hiring and fireworks coroutines on this object; InitEveryting repeats most of that without the
 * first-launch branch. Each frame Update gates the hire and money buttons on Money, writes
 * achievement progress from the ad counter i, counts down the two ad timers held in SaveData,
 * opens the tourist view on a timer and sets the settings badges. Update reads the handlers cached
 * by Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SaveData;

public class GameManager :
    MonoSingleton<GameManager>
{
    private MainGameViewHandler mainGameViewHandler;
    private OfficeViewHandler officeViewHandler;
    private MapViewHandler mapViewHandler;
    /// <summary>
    /// Seconds gathered while no active UI_TouristView exists; set back to 0 each time the tourist
    /// view is opened.
    /// </summary>
    private float touristTime = 0;
    /// <summary>
    /// Stays at 5 unless PlayerPrefs "automatic" holds exactly 1 at startup; while it is 1, Update
    /// hides btn_Automatic every frame.
    /// </summary>
    public int Automatic = 5;
    public int SpeedAdNumber = 1;
    /// <summary>
    /// Ad counter: Start adds the number stored under "ad", and Update compares it with 50, 100,
    /// 150 and 200. The loops in Update declare a local i that hides this field, so Update reads
    /// the field through Instance.i.
    /// </summary>
    public int i = 0;
    //双倍广告
    public UISettingView View;
    public bool boolShake;
    //竞技场广告
    public int pkNumber=0;
    public bool bool_pk=false;
    public bool bool_pk1=false;
    public bool bool_pk2=false;
    public bool bool_pk3=false;
    public bool bool_rankTime = false;
    private UIPvpRankView pvpRankView;
    //自动点击升级
    public UIMainGameView view;

    private int a=0;
    public UIMapView mapview;
    public UILanguageView languageView;
    //---------------------------------------------------------------------

    private void Start()
    {

        AdsManager.Instance.Init();
        // PlayerPrefs.GetInt returns 0 for a missing key, so this branch runs only when
        // "automatic" holds exactly 1. Any other stored value leaves Automatic at 5 and the ad
        // button enabled.
        if (PlayerPrefs.GetInt("automatic") == 1)
        {
            view.txt_AutomaticNumber.text = PlayerPrefs.GetInt("automatic").ToString();
            view.btn_AdAutomatic.interactable = false;
            Automatic = PlayerPrefs.GetInt("automatic");
        }
        // Missing keys read as 0 and 0f, so a fresh install starts with empty sliders and an
        // invite count of "0".
        pkNumber = PlayerPrefs.GetInt("rankNumber");
        view.slider_Level.value = PlayerPrefs.GetFloat("level");
        view.slider_Invite.value = PlayerPrefs.GetFloat("invite");
        view.text_InviteNumber.text = PlayerPrefs.GetInt("numinvite").ToString();
        Debug.Log(view.text_InviteNumber.text);


        // Each view is shown and then closed. For a name not yet in UIDic, ShowUI instantiates the
        // prefab from Resources; CloseUI acts only on names already in UIDic. The GetHandler calls
        // below return null for any view whose handler has not registered.
        MonoSingleton<UIManager>.Instance.ShowUI("CelebrationView");
        MonoSingleton<UIManager>.Instance.CloseUI("CelebrationView");
        MonoSingleton<UIManager>.Instance.ShowUI("CeleNotificationView");
        MonoSingleton<UIManager>.Instance.CloseUI("CeleNotificationView");
        MonoSingleton<UIManager>.Instance.ShowUI("NotificationView");
        MonoSingleton<UIManager>.Instance.CloseUI("NotificationView");

        MonoSingleton<UIManager>.Instance.ShowUI("MessageView");
        MonoSingleton<UIManager>.Instance.CloseUI("MessageView");

        MonoSingleton<UIManager>.Instance.ShowUI("SettingView");
        MonoSingleton<UIManager>.Instance.CloseUI("SettingView");

        MonoSingleton<UIManager>.Instance.ShowUI("OfficeView");
        MonoSingleton<UIManager>.Instance.CloseUI("OfficeView");

        // MainGameView is the one view in this pass that is shown and not closed.
        MonoSingleton<UIManager>.Instance.ShowUI("MainGameView");

        MonoSingleton<UIManager>.Instance.ShowUI("BuyView");
        MonoSingleton<UIManager>.Instance.CloseUI("BuyView");

        MonoSingleton<UIManager>.Instance.ShowUI("BuffShopView");
        MonoSingleton<UIManager>.Instance.CloseUI("BuffShopView");

        MonoSingleton<UIManager>.Instance.ShowUI("GiftBoxView");
        MonoSingleton<UIManager>.Instance.CloseUI("GiftBoxView");

        MonoSingleton<UIManager>.Instance.ShowUI("StoryView");
        MonoSingleton<UIManager>.Instance.CloseUI("StoryView");

        MonoSingleton<UIManager>.Instance.ShowUI("PvpRankView");
        MonoSingleton<UIManager>.Instance.CloseUI("PvpRankView");

        MonoSingleton<UIManager>.Instance.ShowUI("DailyView");
        MonoSingleton<UIManager>.Instance.CloseUI("DailyView");

        // These handlers are looked up only after the show/close pass, since GetHandler returns
        // null for any name not yet in HandlerDic.
        mainGameViewHandler = MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>();
        officeViewHandler = MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>();
        mapViewHandler = MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>();

        // Giving offsetMin and offsetMax the same y moves the map view's rect up by that amount
        // while keeping its height and its horizontal stretch to the anchors. A safe-area height
        // of exactly 1080 is replaced by 1620 for both offsets.
        float safeAreaHight = MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().ReturnSafeArea().height;
        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().
            View.GetComponent<RectTransform>().offsetMin = new Vector2(0, safeAreaHight);
        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().
            View.GetComponent<RectTransform>().offsetMax = new Vector2(0, safeAreaHight);

        if (safeAreaHight == 1080)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().
                View.GetComponent<RectTransform>().offsetMin = new Vector2(0, 1620);
            MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().
                View.GetComponent<RectTransform>().offsetMax = new Vector2(0, 1620);
        }


        // Start runs InitUI and then UpdateGrids before any coroutine starts; InitEveryting calls
        // UpdateUI instead.
        mainGameViewHandler.InitUI();

        mainGameViewHandler.UpdateGrids();

        // StartCoroutine is called on this GameManager, so these coroutines run only while this
        // object stays active, whichever handler supplies the enumerator.
        StartCoroutine(mainGameViewHandler.FullBuilding_01());
        StartCoroutine(mainGameViewHandler.FullBuilding_02());
        StartCoroutine(mainGameViewHandler.FullBuilding_03());
        StartCoroutine(mainGameViewHandler.FullBuilding_04());
        StartCoroutine(mainGameViewHandler.FullBuilding_05());
        StartCoroutine(mainGameViewHandler.ReadyToHire());
        StartCoroutine(mapViewHandler.FireWorks());
        StartCoroutine(mainGameViewHandler.FireWorks());

        // CurrentWeek is read from the device clock on every launch, before the daily message is
        // refreshed.
        SaveData.Instance.CurrentWeek = System.DateTime.Now.DayOfWeek;
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateDailyMessage();

        // When FirstGame is false, Start shows the OffLineReceive notification with -1 and sets
        // LeadPressCount to 23. On a first launch it calls GenerateYinSiZhenCe, which adds its
        // prefab only while IsOne is false, and then starts PlayerLead.
        if (!SaveData.Instance.FirstGame)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<NotificationViewHandler>().ShowNotification(NotificationType.OffLineReceive,-1);

            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().LeadPressCount = 23;
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GenerateYinSiZhenCe();
            Debug.LogError("55555");
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().PlayerLead();
        }

        // Each saved enum value is passed to its Init call as its underlying int.
        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.InitCelebration((int)SaveData.Instance.CurrentCelebrationType);
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.InitCelebration((int)SaveData.Instance.rankType);

        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.InitCelebration1((int)SaveData.Instance.expressType);
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.InitCelebration2((int)SaveData.Instance.adType);

        MonoSingleton<UIManager>.Instance.GetHandler<PvpRankViewHandler>().View.RankWorldTime((int)SaveData.Instance.rankWorldType);

        // A nonzero SpeedUpTotalTime left in the save keeps the ad button disabled and its timer
        // text visible; Update continues the countdown from there.
        if (SaveData.Instance.SpeedUpTotalTime != 0)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Ad.interactable = false;
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.text_AdTime.gameObject.SetActive(true);
        }

        // The same restore for the office view's build-time ad, driven by SpeedBuildTime.
        if (SaveData.Instance.SpeedBuildTime != 0)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().View.btn_Ad.interactable = false;
            MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().View.text_Time.gameObject.SetActive(true);
        }
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateBuildings();
        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().UpdateBuildings();
        // The stored "ad" string is shown unchanged and parsed into i. When the key is missing or
        // not an integer, TryParse sets adCount to 0, so i is not changed.
        View.txt_ad.text = PlayerPrefs.GetString("ad");
        int adCount;
        int.TryParse(View.txt_ad.text, out adCount);
        i += adCount;
        // Translation to the saved language runs last, after every view above has been created.
        Translate.Instance.translate(SaveData.Instance.Language);

    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitEveryting()
    {
        // Unlike Start, this skips AdsManager.Init and the GiftBoxView, PvpRankView and DailyView
        // pass, and it leaves SettingView open. It also calls UpdateUI in place of InitUI and
        // UpdateGrids, has no first-launch branch, and neither rereads the "ad" count nor
        // retranslates.
        if (PlayerPrefs.GetInt("automatic") == 1)
        {
            view.txt_AutomaticNumber.text = PlayerPrefs.GetInt("automatic").ToString();
            view.btn_AdAutomatic.interactable = false;
            Automatic = PlayerPrefs.GetInt("automatic");
        }
        pkNumber = PlayerPrefs.GetInt("rankNumber");
        view.slider_Level.value = PlayerPrefs.GetFloat("level");
        view.slider_Invite.value = PlayerPrefs.GetFloat("invite");
        view.text_InviteNumber.text = PlayerPrefs.GetInt("numinvite").ToString();
        Debug.Log(view.text_InviteNumber.text);

        MonoSingleton<UIManager>.Instance.ShowUI("CelebrationView");
        MonoSingleton<UIManager>.Instance.CloseUI("CelebrationView");
        MonoSingleton<UIManager>.Instance.ShowUI("CeleNotificationView");
        MonoSingleton<UIManager>.Instance.CloseUI("CeleNotificationView");
        MonoSingleton<UIManager>.Instance.ShowUI("NotificationView");
        MonoSingleton<UIManager>.Instance.CloseUI("NotificationView");

        MonoSingleton<UIManager>.Instance.ShowUI("MessageView");
        MonoSingleton<UIManager>.Instance.CloseUI("MessageView");

        MonoSingleton<UIManager>.Instance.ShowUI("OfficeView");
        MonoSingleton<UIManager>.Instance.CloseUI("OfficeView");

        MonoSingleton<UIManager>.Instance.ShowUI("MainGameView");

        MonoSingleton<UIManager>.Instance.ShowUI("BuyView");
        MonoSingleton<UIManager>.Instance.CloseUI("BuyView");

        MonoSingleton<UIManager>.Instance.ShowUI("BuffShopView");
        MonoSingleton<UIManager>.Instance.CloseUI("BuffShopView");


        MonoSingleton<UIManager>.Instance.ShowUI("StoryView");
        MonoSingleton<UIManager>.Instance.CloseUI("StoryView");

        // SettingView is shown here and left open, while Start closes it at once.
        MonoSingleton<UIManager>.Instance.ShowUI("SettingView");

        float safeAreaHight = MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().ReturnSafeArea().height;
        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().
            View.GetComponent<RectTransform>().offsetMin = new Vector2(0, safeAreaHight);
        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().
            View.GetComponent<RectTransform>().offsetMax = new Vector2(0, safeAreaHight);

        if (safeAreaHight == 1080)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().
                View.GetComponent<RectTransform>().offsetMin = new Vector2(0, 1620);
            MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().
                View.GetComponent<RectTransform>().offsetMax = new Vector2(0, 1620);
        }
        mainGameViewHandler.UpdateUI();

        // Each call starts a fresh run of these coroutines; runs started earlier by Start are not
        // stopped here.
        StartCoroutine(mainGameViewHandler.FullBuilding_01());
        StartCoroutine(mainGameViewHandler.FullBuilding_02());
        StartCoroutine(mainGameViewHandler.FullBuilding_03());
        StartCoroutine(mainGameViewHandler.FullBuilding_04());
        StartCoroutine(mainGameViewHandler.FullBuilding_05());
        StartCoroutine(mainGameViewHandler.ReadyToHire());
        StartCoroutine(mapViewHandler.FireWorks());
        StartCoroutine(mainGameViewHandler.FireWorks());

        SaveData.Instance.CurrentWeek = System.DateTime.Now.DayOfWeek;
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateDailyMessage();

        // As in Start, the saved enum values are passed as ints. The rank broadcast that follows
        // uses GetUI<UIPvpRankView>, which strips "UI" to look up "PvpRankView" and returns null
        // if that view was never registered; this method does not open it itself.
        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().View.InitCelebration((int)SaveData.Instance.CurrentCelebrationType);
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.InitCelebration((int)SaveData.Instance.rankType);


        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.InitCelebration1((int)SaveData.Instance.expressType);
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.InitCelebration2((int)SaveData.Instance.adType);
        //全球排名播报
        MonoSingleton<UIManager>.Instance.GetUI<UIPvpRankView>().RankWorldTime((int)SaveData.Instance.rankWorldType);

        if (SaveData.Instance.SpeedUpTotalTime != 0)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.btn_Ad.interactable = false;
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.text_AdTime.gameObject.SetActive(true);
        }

        if (SaveData.Instance.SpeedBuildTime != 0)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().View.btn_Ad.interactable = false;
            MonoSingleton<UIManager>.Instance.GetHandler<OfficeViewHandler>().View.text_Time.gameObject.SetActive(true);
        }
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateBuildings();
        MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().UpdateBuildings();
    }
    private void Update()
    {
        // The button is hidden again on every frame while Automatic is 1.
        if (Automatic == 1)
        {
            view.btn_Automatic.gameObject.SetActive(false);
        }
        // Below MaxEmployeeLevel 5, hiring is gated by a fixed 1000. From 5 up, the threshold is
        // the Price of EmployeeDatas[MaxEmployeeLevel - 5], so level 7 reads entry 2. The two
        // tests use > and <=, so Money exactly equal to the threshold disables Hire and shows the
        // money button.
        if (SaveData.Instance.MaxEmployeeLevel < 5)
        {
            if (SaveData.Instance.Money > new Number("1000"))
            {
                view.btn_Hire.interactable = true;
                view.btn_Money.interactable = false;
                view.btn_Money.image.enabled = false;
            }
            if (SaveData.Instance.Money <= new Number("1000"))
            {
                view.btn_Hire.interactable = false;
                view.btn_Money.interactable = true;
                view.btn_Money.image.enabled = true;
            }
        }
        else if (SaveData.Instance.MaxEmployeeLevel >= 5)
        {
            // EmployeeDatas must hold at least MaxEmployeeLevel - 4 entries, or this indexing
            // throws.
            if (SaveData.Instance.Money > SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel - 5].Price)
            {
                view.btn_Hire.interactable = true;
                view.btn_Money.interactable = false;
                view.btn_Money.image.enabled = false;
            }
            if (SaveData.Instance.Money <= SaveData.Instance.EmployeeDatas[SaveData.Instance.MaxEmployeeLevel - 5].Price)
            {
                view.btn_Hire.interactable = false;
                view.btn_Money.interactable = true;
                view.btn_Money.image.enabled = true;
            }
        }

        // The thresholds are strict and are applied again every frame, overwriting the entries.
        // With i = 120, entries 2 and 9 become 1 and 2, while 11 and 14 are left as they were.
        // AchievementList needs at least 15 entries.
        if (MonoSingleton<GameManager>.Instance.i > 50)
        {
            SaveData.Instance.AchievementList[2]=1;
        }
        if (MonoSingleton<GameManager>.Instance.i > 100)
        {
            SaveData.Instance.AchievementList[9] = 2;
        }
        if (MonoSingleton<GameManager>.Instance.i >150)
        {
            SaveData.Instance.AchievementList[11] = 1;
        }
        if (MonoSingleton<GameManager>.Instance.i > 200)
        {
            SaveData.Instance.AchievementList[14] = 1;
        }




        // GameObject.Find returns only active objects, so the timer runs whenever no active
        // UI_TouristView exists. That name matches because ShowUI strips "(Clone)" from the
        // instance name.
        if (GameObject.Find("UI_TouristView") == null)
        {
            touristTime += Time.deltaTime;
        }
        // touristTime is reset before the view opens, so the next interval counts from zero.
        if (touristTime >= GameDefines.DEFAULT_TOURISTTIME)
        {
            touristTime = 0;
            MonoSingleton<UIManager>.Instance.ShowUI("TouristView");
        }
        //全家倍广告
        if (SaveData.Instance.SpeedUpTotalTime != 0)
        {
            // Example: 3725.4 seconds left gives hour 1, minute 62 % 60 = 2 and second 3725 % 60 =
            // 5, shown as 01:02:05. The int casts truncate toward zero, so a value just below 0
            // after this subtraction shows 00:00:00 until the block below resets it in the same
            // frame.
            SaveData.Instance.SpeedUpTotalTime -= Time.deltaTime;
            int minute = (int)(SaveData.Instance.SpeedUpTotalTime / 60) % 60;
            int second = (int)(SaveData.Instance.SpeedUpTotalTime) % 60;
            int hour = (int)(SaveData.Instance.SpeedUpTotalTime / 60 / 60);

            // After formatting, the remaining seconds are also written under the PlayerPrefs key
            // "ads" on every frame the countdown runs.
            mainGameViewHandler.View.text_AdTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);
            //加倍广告
            PlayerPrefs.SetFloat("ads", SaveData.Instance.SpeedUpTotalTime);
        }
        // Going below zero ends the boost. The time is set back to 0, which stops the block above;
        // both ad buttons are enabled, the timer text is hidden, GetBuffList[4] is cleared and the
        // settings view is refreshed.
        if (SaveData.Instance.SpeedUpTotalTime < 0)
        {
            SaveData.Instance.SpeedUpTotalTime = 0;
            mainGameViewHandler.View.btn_Ad.interactable = true;
            mainGameViewHandler.View.btn_Ad1.interactable = true;
            mainGameViewHandler.View.text_AdTime.gameObject.SetActive(false);

            SaveData.Instance.GetBuffList[4] = false;

            MonoSingleton<UIManager>.Instance.GetHandler<SettingViewHandler>().UpdateSettingInfo();
        }
        //建筑时间广告
        if (SaveData.Instance.SpeedBuildTime != 0)
        {
            // This uses the same hour, minute and second split as above, but the time is not
            // written to PlayerPrefs, and all five building level-up buttons are disabled on every
            // frame the timer runs.
            officeViewHandler.View.text_Time.gameObject.SetActive(true);
            SaveData.Instance.SpeedBuildTime -= Time.deltaTime;
            int minute = (int)(SaveData.Instance.SpeedBuildTime / 60) % 60;
            int second = (int)(SaveData.Instance.SpeedBuildTime) % 60;
            int hour = (int)(SaveData.Instance.SpeedBuildTime / 60 / 60);
            officeViewHandler.View.text_Time.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minute, second);

            officeViewHandler.View.btn_BuildingLevelUP_01.interactable = false;
            officeViewHandler.View.btn_BuildingLevelUP_02.interactable = false;
            officeViewHandler.View.btn_BuildingLevelUP_03.interactable = false;
            officeViewHandler.View.btn_BuildingLevelUP_04.interactable = false;
            officeViewHandler.View.btn_BuildingLevelUP_05.interactable = false;
        }
        // Once the time drops below zero it is set back to 0, and the ad button and all five
        // level-up buttons are enabled again.
        if (SaveData.Instance.SpeedBuildTime < 0)
        {
            SaveData.Instance.SpeedBuildTime = 0;
            officeViewHandler.View.btn_Ad.interactable = true;
            officeViewHandler.View.text_Time.gameObject.SetActive(false);

            officeViewHandler.View.btn_BuildingLevelUP_01.interactable = true;
            officeViewHandler.View.btn_BuildingLevelUP_02.interactable = true;
            officeViewHandler.View.btn_BuildingLevelUP_03.interactable = true;
            officeViewHandler.View.btn_BuildingLevelUP_04.interactable = true;
            officeViewHandler.View.btn_BuildingLevelUP_05.interactable = true;
        }

        //成就和任务
        bool isAchievement = false;
        // An entry sets its flag only when its progress equals its Num exactly and its reward has
        // not been taken, so progress above Num does not count. The data and reward lists must be
        // at least as long as the progress lists.
        bool isTask = false;
        for (int i=0;i<SaveData.Instance.AchievementList.Count;i++)
        {
            if(SaveData.Instance.AchievementList[i] == DataManager.AchievementDatas[i].Num)
            {
                if(!SaveData.Instance.GetAchievementRewardList[i])
                isAchievement = true;
            }
        }
        for (int i = 0; i < SaveData.Instance.TaskList.Count; i++)
        {
            if (SaveData.Instance.TaskList[i] == DataManager.TaskDatas[i].Num)
            {
                if (!SaveData.Instance.GetTaskRewardList[i])
                    isTask = true;
            }
        }

        // go_SettingMessage is shown when either flag is set. Task_Message follows isTask, except
        // when neither flag is set; then it is left as it was.
        if(!isAchievement && !isTask)
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.go_SettingMessage.SetActive(false);
        else if(isAchievement && !isTask)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.go_SettingMessage.SetActive(true);
            MonoSingleton<UIManager>.Instance.GetHandler<SettingViewHandler>().View.Task_Message.SetActive(false);
        }
        else if (!isAchievement && isTask)
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.go_SettingMessage.SetActive(true);
            MonoSingleton<UIManager>.Instance.GetHandler<SettingViewHandler>().View.Task_Message.SetActive(true);
        }
        else
        {
            MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().View.go_SettingMessage.SetActive(true);
            MonoSingleton<UIManager>.Instance.GetHandler<SettingViewHandler>().View.Task_Message.SetActive(true);
        }

        // While Level is 5, Panel_GetNewEmployee is inactive and FirstGoInside stays true,
        // PlayerGoInsideLead is called on every frame.
        if (SaveData.Instance.Level==5&&!MonoSingleton<UIManager>.Instance.GetHandler<NotificationViewHandler>().View.Panel_GetNewEmployee.active)
        {
            if(SaveData.Instance.FirstGoInside)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().PlayerGoInsideLead();
            }
        }
    }
}
