/*
 * Drives the map screen: it forwards button clicks to delegate fields that a handler assigns, runs
 * the celebration cycle from running through reward and a short cooldown to ready, runs a
 * timing-bar PK minigame, and refreshes tasks on a timer. Celebration and task state is kept in
 * SaveData and PK state in GameManager, so the coroutines here resume from saved timestamps and
 * shared flags rather than local counters. Awake builds the map-point link table before Start
 * wires the buttons and launches the task coroutine. A PK round begins with PkView, which starts
 * the bar, and resolves when the Attack_Player ad callback runs Attack, which stops the bar and
 * decides the result.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 地图场景主界面脚本
/// </summary>
public class UIMapView : UIBase
{
    /// <summary>
    /// Each OrderCallback below is invoked by its matching wrapper method in the button callbacks
    /// region. A handler has to assign it before its button can be clicked, because invoking an
    /// unassigned delegate throws a NullReferenceException.
    /// </summary>
    public OrderCallback OnClickStaffonly;
    public OrderCallback OnClickShop;
    public OrderCallback OnClickCelebrationSelection;
    public OrderCallback OnClickAdSpeed;
    public OrderCallback OnClickDouYin;
    public OrderCallback OnClickVideo;
    public OrderCallback OnClickCloseDouyin;
    public OrderCallback OnClickCloseVideo;
    public OrderCallback OnClickConversion_Douyin;
    public OrderCallback OnClickConversion_Video;
    public OrderCallback OnClickFeeding;

    public Button btn_Staffonly;
    public Button btn_Shop;
    public Button btn_CelebrationSelection;
    //Panel
    public GameObject DouYinPanel;
    public GameObject VideoPanel;
    public GameObject SuccessPanel;
    //按钮
    public Button btn_DouYin;
    public Button btn_Video;
    public Button btn_ConversionDouyin;
    public Button btn_ConversionVideo;
    public Button btn_CloseDouyin;
    public Button btn_CloseVideo;
    public Button btn_Feeding;
    public Button btn_AdSpeed;

    public GameObject FireworkContainer;
    public GameObject MapHeartImg;
    public Text heartAllText;
    public GameObject MapGoldImg;
    public Text GoldAllText;
    public GameObject celebration_Cooldown;
    public GameObject celebrationStart;
    public GameObject celebration;

    public Button btn_CelebrationSelection_Cold;
    public Button btn_CelebrationSelection_Start;
    public Text celebration_GetGold;
    public Text celebration_GetHeart;
    public Text celebration_Name;
    public Text celebration_Time;
    public Text celebration_ColdTime;
    /// <summary>
    /// Seconds left until the one-time money grant in Update. 10800 s is three hours counted with
    /// Time.deltaTime, so time while this component is disabled is not counted.
    /// </summary>
    public float time = 10800;
    /// <summary>
    /// Seconds taken off a running celebration's duration. WaitCelebrationRewardAsync reads it on
    /// every pass and resets it to 0 when the celebration finishes.
    /// </summary>
    public float timeReduce = 0;

    public GameObject[] mapPosArray;
    /// <summary>
    /// Link table of the map points, built in Awake: each key point maps to the points directly
    /// linked to it.
    /// </summary>
    public Dictionary<Transform, Transform[]> mapPosDict;

    /// <summary>
    /// Guards Update so CountDown starts only once, after time first reaches zero.
    /// </summary>
    public bool conin = true;

    // PK界面
    public Image Image_Circus;
    public Image Image_FireBalloon;
    public Image Image_FerrisWheel;
    public Image Image_GiantStride;
    public Image Image_Carrouse;
    public Transform Create_Point;

    // PK界面UI
    public Text Palyer_Hp;
    public Text Computer_Hp;
    public Button btn_Scratch;
    public Button btn_Bite;
    public Button btn_snap;
    public Slider Attack_slider;
    public Image img_Player;
    public Image img_Computer;
    public GameObject PKView;
    public Text text_Defeat;
    public Text text_Win;
    public Slider slider_Player;
    public Slider slider_Computer;
    public Image img_pk;
    public bool bool_Player = true;

    public GameObject obj_Hint;
    public Button btn_Hint;
    public Button btn_CloseHint;

    // 游戏失败 
    public Image img_Victory;
    public Image img_Defeat;

    /// <summary>
    /// mapPosArray needs at least 16 entries with distinct transforms: an index past the end
    /// throws, and Dictionary.Add throws on a repeated key. Every link is listed from both ends.
    /// Points 0 to 5 form one ring, points 6 to 11 form a second ring joined to the first by the
    /// 3–6 link, and 13, 14 and 15 are dead ends reached only through 4, 2 and 12.
    /// </summary>
    public void Awake()
    {
        mapPosDict = new Dictionary<Transform, Transform[]>();
        mapPosDict.Add(mapPosArray[0].transform, new[] { mapPosArray[1].transform, mapPosArray[5].transform, mapPosArray[12].transform });
        mapPosDict.Add(mapPosArray[1].transform, new[] { mapPosArray[0].transform, mapPosArray[2].transform });
        mapPosDict.Add(mapPosArray[2].transform, new[] { mapPosArray[1].transform, mapPosArray[3].transform, mapPosArray[14].transform });
        mapPosDict.Add(mapPosArray[3].transform, new[] { mapPosArray[2].transform, mapPosArray[4].transform, mapPosArray[6].transform });
        mapPosDict.Add(mapPosArray[4].transform, new[] { mapPosArray[3].transform, mapPosArray[5].transform, mapPosArray[13].transform });
        mapPosDict.Add(mapPosArray[5].transform, new[] { mapPosArray[4].transform, mapPosArray[0].transform });
        mapPosDict.Add(mapPosArray[6].transform, new[] { mapPosArray[3].transform, mapPosArray[7].transform, mapPosArray[11].transform });
        mapPosDict.Add(mapPosArray[7].transform, new[] { mapPosArray[6].transform, mapPosArray[8].transform });
        mapPosDict.Add(mapPosArray[8].transform, new[] { mapPosArray[7].transform, mapPosArray[9].transform });
        mapPosDict.Add(mapPosArray[9].transform, new[] { mapPosArray[8].transform, mapPosArray[10].transform });
        mapPosDict.Add(mapPosArray[10].transform, new[] { mapPosArray[9].transform, mapPosArray[11].transform });
        mapPosDict.Add(mapPosArray[11].transform, new[] { mapPosArray[6].transform, mapPosArray[10].transform });
        mapPosDict.Add(mapPosArray[12].transform, new[] { mapPosArray[0].transform, mapPosArray[15].transform });
        mapPosDict.Add(mapPosArray[13].transform, new[] { mapPosArray[4].transform });
        mapPosDict.Add(mapPosArray[14].transform, new[] { mapPosArray[2].transform });
        mapPosDict.Add(mapPosArray[15].transform, new[] { mapPosArray[12].transform });
    }

    /// <summary>
    /// All three celebration buttons share one callback. The scratch, bite and snap buttons all run
    /// the same Attack_Player, so the choice of attack does not change the outcome. The task
    /// coroutine started here keeps running until this object is disabled or destroyed.
    /// </summary>
    public void Start()
    {
        btn_DouYin.onClick.AddListener(DouYin);
        btn_Video.onClick.AddListener(Video);
        btn_ConversionDouyin.onClick.AddListener(ConversionDouYin);
        btn_ConversionVideo.onClick.AddListener(ConversionVideo);
        btn_CloseDouyin.onClick.AddListener(CloseDouyin);
        btn_CloseVideo.onClick.AddListener(CloseVideo);
        btn_CloseHint.onClick.AddListener(CloseHint);
        btn_Hint.onClick.AddListener(Hint);
        btn_Staffonly.onClick.AddListener(Staffonly);
        btn_Shop.onClick.AddListener(Shop);
        btn_CelebrationSelection.onClick.AddListener(CelebrationSelection);
        btn_CelebrationSelection_Cold.onClick.AddListener(CelebrationSelection);
        btn_CelebrationSelection_Start.onClick.AddListener(CelebrationSelection);
        btn_AdSpeed.onClick.AddListener(AdSpeed);
        btn_Feeding.onClick.AddListener(Feeding);
        btn_Scratch.onClick.AddListener(Attack_Player);
        btn_Bite.onClick.AddListener(Attack_Player);
        btn_snap.onClick.AddListener(Attack_Player);
        StartCoroutine(UpdateTaskAsync());
    }
    public void Hint()
    {
        obj_Hint.SetActive(true);
    }
    public void CloseHint()
    {
        obj_Hint.SetActive(false);
    }
    /// <summary>
    /// bool_pk is set just before it is tested, so the branch is always taken: every call raises
    /// bool_pk1 and bool_pk2 and starts a StartSlider coroutine.
    /// </summary>
    public void PkView()
    {
        GameManager.Instance.bool_pk = true;
        GameManager.Instance.bool_pk2 = true;
        if (GameManager.Instance.bool_pk)
        {
            GameManager.Instance.bool_pk1 = true;
            StartCoroutine(StartSlider());
        }
    }
    public void Attack_Player()
    {
        // Attack runs only inside the callback handed to ShowAD with type 3, so the bar keeps
        // moving until that callback is invoked.
        AdsManager.Instance.ShowAD(3, () =>
            {
                StartCoroutine(Attack());
            });

    }
    /// <summary>
    /// Moves Attack_slider back and forth. While bool_pk2 is set it rises, and once it equals 1 the
    /// flags flip so it falls until it equals 0, then they flip again. Each step waits 0.1 s but
    /// adds Time.deltaTime × 5 from the frame it resumes on. At 60 fps that is about 0.083 per
    /// step, so one sweep takes roughly 12 steps, or 1.2 s. Attack clears all three flags to leave
    /// these loops.
    /// </summary>
    IEnumerator StartSlider()
    {
        while (GameManager.Instance.bool_pk1)
        {
            while (GameManager.Instance.bool_pk2)
            {
                Attack_slider.value += UnityEngine.Time.deltaTime * 5;
                yield return new WaitForSeconds(0.1f);
                if (Attack_slider.value==1)
                {
                    GameManager.Instance.bool_pk2 = false;
                    GameManager.Instance.bool_pk3 = true;
                }
            }
            while (GameManager.Instance.bool_pk3)
            {
                Attack_slider.value -= UnityEngine.Time.deltaTime * 5;
                yield return new WaitForSeconds(0.1f);
                if (Attack_slider.value == 0)
                {
                    GameManager.Instance.bool_pk2 = true;
                    GameManager.Instance.bool_pk3 = false;
                }   
            }
        }


    }
    /// <summary>
    /// Resolves a PK round from where the bar stopped. Both portraits tween to the same local point
    /// while the PK animation plays for 3 s. Then Attack_slider.value picks a band, and one roll of
    /// Random.Range(0, 100), which returns 0 to 99, decides the result.
    /// </summary>
    IEnumerator Attack()
    {
        GameManager.Instance.bool_pk1 = false;
        GameManager.Instance.bool_pk2 = false;
        GameManager.Instance.bool_pk3 = false;
        img_Computer.transform.DOLocalMove(new Vector3(32, 19.1F, 0), 0.1f);
        img_Player.transform.DOLocalMove(new Vector3(32, 19.1F, 0), 0.1f);
        img_pk.GetComponent<Animator>().SetBool("PKBool", true);
        img_pk.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        // Each band includes its upper edge, so a bar at exactly 0.4 counts here. A win needs a
        // roll above 90, which is 9 of the 100 possible rolls; for example, a bar at 0.25 loses on
        // a roll of 90.
        if (Attack_slider.value >= 0 && Attack_slider.value <= 0.4)
        {
            if (UnityEngine.Random.Range(0, 100)>90)
            {
                
                img_Computer.transform.DOLocalMove(new Vector3(1000, 1000, 0), 1f);
                img_Computer.transform.DOScale(Vector3.one * 0.1f, 1);
                img_Computer.transform.Rotate(new Vector3(0, 0, -9f));
                text_Win.gameObject.SetActive(true);
                img_Victory.gameObject.SetActive(true);
                // Victory and Defeat are called by name through Invoke, so renaming either method
                // stops the result screen from closing.
                Invoke("Victory", 3f);
                // Each win adds one to the shared pkNumber and writes the new total to PlayerPrefs
                // under "rankNumber".
                MonoSingleton<GameManager>.Instance.pkNumber += 1;
                PlayerPrefs.SetInt("rankNumber", MonoSingleton<GameManager>.Instance.pkNumber);
            }
            else
            {
                
                // On a loss the player portrait is flung up and to the left instead, shrinking to
                // a tenth of its size over 1 s.
                img_Player.transform.DOLocalMove(new Vector3(-1000, 1000, 0), 1f);
                img_Player.transform.DOScale(Vector3.one * 0.1f, 1);
                img_Player.transform.Rotate(new Vector3(0, 0, -9f));
                img_Defeat.gameObject.SetActive(true);
                Invoke("Defeat", 3f);
            }
        }
        if (Attack_slider.value > 0.4 && Attack_slider.value <= 0.7)
        {
            // Rolls 71 to 99 win, 29 chances in 100.
            if (UnityEngine.Random.Range(0, 100) > 70)
            {
                img_Computer.transform.DOLocalMove(new Vector3(1000, 1000, 0), 1f);
                img_Computer.transform.DOScale(Vector3.one * 0.1f, 1);
                img_Computer.transform.Rotate(new Vector3(0, 0, -9f));
                img_Victory.gameObject.SetActive(true);
                Invoke("Victory", 3f);
                MonoSingleton<GameManager>.Instance.pkNumber += 1;
                PlayerPrefs.SetInt("rankNumber", MonoSingleton<GameManager>.Instance.pkNumber);
            }
            else
            {
                img_Player.transform.DOLocalMove(new Vector3(-1000, 1000, 0), 1f);
                img_Player.transform.DOScale(Vector3.one * 0.1f, 1);
                img_Player.transform.Rotate(new Vector3(0, 0, -9f));
                img_Defeat.gameObject.SetActive(true);
                Invoke("Defeat", 3f);
            }
        }
        if (Attack_slider.value > 0.7 && Attack_slider.value <= 0.9)
        {
            // Rolls 41 to 99 win, 59 chances in 100; a bar at 0.75 falls in this band.
            if (UnityEngine.Random.Range(0, 100) > 40)
            {
                img_Computer.transform.DOLocalMove(new Vector3(1000, 1000, 0), 1f);
                img_Computer.transform.DOScale(Vector3.one * 0.1f, 1);
                img_Computer.transform.Rotate(new Vector3(0, 0, -9f));
                img_Victory.gameObject.SetActive(true);
                Invoke("Victory", 3f);
                MonoSingleton<GameManager>.Instance.pkNumber += 1;
                PlayerPrefs.SetInt("rankNumber", MonoSingleton<GameManager>.Instance.pkNumber);
            }
            else
            {
                img_Player.transform.DOLocalMove(new Vector3(-1000, 1000, 0), 1f);
                img_Player.transform.DOScale(Vector3.one * 0.1f, 1);
                img_Player.transform.Rotate(new Vector3(0, 0, -9f));
                img_Defeat.gameObject.SetActive(true);
                Invoke("Defeat", 3f);
            }
        }
        if (Attack_slider.value > 0.9 && Attack_slider.value <= 1)
        {
            // A roll is always at least 0, so a bar above 0.9 always wins, and this band has no
            // loss branch.
            if (UnityEngine.Random.Range(0, 100) >= 0)
            {
                img_Computer.transform.DOLocalMove(new Vector3(1000, 1000, 0), 1f);
                img_Computer.transform.DOScale(Vector3.one * 0.1f, 1);
                img_Computer.transform.DOLocalRotate(new Vector3(9f, 0, -9f), 1f);
                img_Victory.gameObject.SetActive(true);
                Invoke("Victory", 3f);
                MonoSingleton<GameManager>.Instance.pkNumber += 1;
                PlayerPrefs.SetInt("rankNumber", MonoSingleton<GameManager>.Instance.pkNumber);

            }
        }
    }
    /// <summary>
    /// Closes the PK screen three seconds after a loss. It clears the animator flag and hides the
    /// defeat art, the PK image and PKView; Victory below does the same after a win.
    /// </summary>
    public void Defeat()
    {
        img_pk.GetComponent<Animator>().SetBool("PKBool", false);
        img_Defeat.gameObject.SetActive(false);
        text_Defeat.gameObject.SetActive(false);
        img_pk.gameObject.SetActive(false);
        PKView.SetActive(false);
    }
    public void Victory()
    {
        img_pk.GetComponent<Animator>().SetBool("PKBool", false);
        img_Victory.gameObject.SetActive(false);
        img_pk.gameObject.SetActive(false);
        PKView.SetActive(false);
    }
    /// <summary>
    /// Counts time down every frame. On the first frame it is at or below zero, Update starts
    /// CountDown and clears conin, so the grant happens once unless conin is set again.
    /// </summary>
    public void Update()
    {
        time -= UnityEngine.Time.deltaTime;
        if (time <= 0f && conin)
        {
            StartCoroutine(CountDown());
            conin = false;
        }
    }

    IEnumerator CountDown()
    {
        // Waits one second, then adds 888888 to the money through the main game view handler.
        yield return new WaitForSeconds(1);
        MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(new Number("888888"), OperationMode.Add, -1);
    }

    #region 按钮回调

    /// <summary>
    /// 抖音按钮点击回调
    /// </summary>
    public void DouYin()
    {
        OnClickDouYin();
    }

    /// <summary>
    /// 视频按钮点击回调
    /// </summary>
    public void Video()
    {
        OnClickVideo();
    }

    /// <summary>
    /// 观看抖音界面 转换按钮点击回调
    /// </summary>
    public void ConversionDouYin()
    {
        OnClickConversion_Douyin();

    }

    /// <summary>
    /// 观看视频界面 转换按钮点击回调
    /// </summary>
    public void ConversionVideo()
    {
        OnClickConversion_Video();
    }

    /// <summary>
    /// 关闭观看抖音界面
    /// </summary>
    public void CloseDouyin()
    {
        OnClickCloseDouyin();
    }

    /// <summary>
    /// 关闭观看视频界面
    /// </summary>
    public void CloseVideo()
    {
        OnClickCloseVideo();

    }
    /// <summary>
    /// 顾客加速顾客
    /// </summary>
    public void AdSpeed()
    {
        OnClickAdSpeed();
    }

    /// <summary>
    /// 投币点击回调
    /// </summary>
    public void Feeding()
    {
        OnClickFeeding();
    }

    /// <summary>
    /// 员工管理点击
    /// </summary>
    public void Staffonly()
    {
        OnClickStaffonly();
    }

    /// <summary>
    /// 商店点击
    /// </summary>
    public void Shop()
    {
        OnClickShop();
    }

    /// <summary>
    /// 选择庆典点击
    /// </summary>
    public void CelebrationSelection()
    {
        OnClickCelebrationSelection();
    }
    #endregion

    /// <summary>
    /// 初始化庆典状态
    /// </summary>
    /// <param name="index"></param>
    public void InitCelebration(int index)
    {

        // An index of 3 or below is treated as a celebration already running. Its timer resumes
        // from the saved start time, so time spent away still counts toward it. Any higher index
        // other than Ready falls to the cooldown branch, which resumes from the saved cooldown
        // start.
        if (index <= 3)
        {
            celebration_Cooldown.SetActive(false);
            celebrationStart.SetActive(true);
            celebration.SetActive(false);
            // The name is picked by the saved language. The reward counters show 0 until the
            // coroutine's first pass fills them in.
            celebration_Name.text = DataManager.CelebrationDatas[index].Name[SaveData.Instance.Language];
            celebration_GetGold.text = "0";
            celebration_GetHeart.text = "0";
            StartCoroutine(WaitCelebrationRewardAsync(SaveData.Instance.CelebrationStartTime, index));
        }
        else if (index == (int)CelebrationType.Ready)
        {
            celebration_Cooldown.SetActive(false);
            celebrationStart.SetActive(false);
            celebration.SetActive(true);
        }
        else
        {
            celebration_Cooldown.SetActive(true);
            celebrationStart.SetActive(false);
            celebration.SetActive(true);
            StartCoroutine(WaitColdTimeAsync(SaveData.Instance.CelebrationColdTime));
        }
    }
    /// <summary>
    /// Counts celebrations started through this component. OnCelebrationStart increments it, checks
    /// it against achievement thresholds and stores it in PlayerPrefs under "cele".
    /// </summary>
    public int i = 0;
    /// <summary>
    /// 开始庆典回调
    /// </summary>
    /// <param name="index">庆典索引</param>
    public void OnCelebrationStart(int index)
    {
        // i is incremented first, so the second start already passes i > 1 and the eleventh passes
        // i > 10. Each threshold rewrites its achievement slot on every later start too.
        i++;
        celebration_Cooldown.SetActive(false);
        celebrationStart.SetActive(true);
        celebration.SetActive(false);
        celebration_Name.text = DataManager.CelebrationDatas[index].Name[SaveData.Instance.Language];
        celebration_GetGold.text = "0";
        celebration_GetHeart.text = "0";
        StartCoroutine(WaitCelebrationRewardAsync(DateTime.Now, index));
        // The saved type and start time are what InitCelebration reads to resume this celebration
        // later.
        SaveData.Instance.CurrentCelebrationType = (CelebrationType)index;
        SaveData.Instance.CelebrationStartTime = DateTime.Now;
        if (i > 1)
        {
            SaveData.Instance.AchievementList[4] = 5;
        }
        if (i > 10)
        {
            SaveData.Instance.AchievementList[10] = 2;
        }  
        if (i > 50)
        {
            SaveData.Instance.AchievementList[12] = 1;
        } 
        if (i > 100)
        {
            SaveData.Instance.AchievementList[13] = 1;
        }
        PlayerPrefs.SetInt("cele", i);

    }

    /// <summary>
    /// 庆典领取奖励等待
    /// </summary>
    /// <param name="startTime">庆典开始时间</param>
    /// <param name="index">庆典索引</param>
    IEnumerator WaitCelebrationRewardAsync(DateTime startTime, int index)
    {
        // Shows the countdown texts on the celebration view; they are hidden again only when the
        // celebration completes.
        MonoSingleton<UIManager>.Instance.GetHandler<CelebrationViewHandler>().View.timeText.gameObject.SetActive(true);
        MonoSingleton<UIManager>.Instance.GetHandler<CelebrationViewHandler>().View.text.gameObject.SetActive(true);
        while (true)
        {
            TimeSpan elapsed = DateTime.Now.Subtract(startTime);
            // Remaining time is truncated to whole seconds. hour comes from TotalHours, so
            // durations over a day still show their full hour count. For example, Time 3600, 65.4
            // s elapsed and timeReduce 0 give 3534 s, shown as 0:58:54 with no zero padding.
            TimeSpan remaining = new TimeSpan(0, 0, (int)(DataManager.CelebrationDatas[index].Time - elapsed.TotalSeconds - timeReduce));
            int hour = (int)remaining.TotalHours;
            int min = remaining.Minutes;
            int sec = remaining.Seconds;
            // Finishing pays the full heart reward and the gold reward multiplied by
            // MaxEmployeeLevel, and resets timeReduce. It then switches the panels to cooldown,
            // saves Colding with its start time and starts the cooldown coroutine before ending
            // this one.
            if (elapsed.TotalSeconds > DataManager.CelebrationDatas[index].Time - timeReduce)
            {
                MonoSingleton<UIManager>.Instance.GetHandler<CelebrationViewHandler>().View.timeText.gameObject.SetActive(false);
                MonoSingleton<UIManager>.Instance.GetHandler<CelebrationViewHandler>().View.text.gameObject.SetActive(false);
                timeReduce = 0;
                celebration_Cooldown.SetActive(true);
                celebrationStart.SetActive(false);
                celebration.SetActive(true);
                MonoSingleton<UIManager>.Instance.GetHandler<MapViewHandler>().UpdateHeart(SaveData.Instance.CelebrationHeartReward, OperationMode.Add);
                MonoSingleton<UIManager>.Instance.GetHandler<MainGameViewHandler>().UpdateMoney(SaveData.Instance.CelebrationGoldReward * (float)SaveData.Instance.MaxEmployeeLevel, OperationMode.Add, -1);
                StartCoroutine(WaitColdTimeAsync(DateTime.Now));
                SaveData.Instance.CurrentCelebrationType = CelebrationType.Colding;
                SaveData.Instance.CelebrationColdTime = DateTime.Now;
                MonoSingleton<UIManager>.Instance.GetHandler<CeleNotificationViewHandler>().ShowNotification(CeleNotificationType.CelebrationReward, -1);
                yield break;
            }
            else
            {
                celebration_Time.text = hour + ":" + min + ":" + sec;
                // The shown gold and hearts grow in proportion to time served, with timeReduce
                // counting as served. With a gold reward of 100, Time 3600 and 1800 s elapsed, the
                // text shows 50. The payout on completion uses the full rewards, not these
                // figures.
                celebration_GetGold.text = (SaveData.Instance.CelebrationGoldReward * (((float)elapsed.TotalSeconds + timeReduce) / DataManager.CelebrationDatas[index].Time)).ToString();
                celebration_GetHeart.text = (SaveData.Instance.CelebrationHeartReward * (((float)elapsed.TotalSeconds + timeReduce) / DataManager.CelebrationDatas[index].Time)).ToString();
                MonoSingleton<UIManager>.Instance.GetHandler<CelebrationViewHandler>().View.timeText.text = celebration_Time.text;
            }
            // Refreshes a little more often than once per second.
            yield return new WaitForSeconds(0.9f);
        }
    }

    /// <summary>
    /// 庆典领取奖励后的冷却中状态
    /// </summary>
    /// <param name="startColdTime">庆典结束的时间</param>
    IEnumerator WaitColdTimeAsync(DateTime startColdTime)
    {
        // The cooldown lasts 10 seconds from startColdTime and is checked every frame. Once it has
        // passed, only the ready panel stays shown and the saved type becomes Ready. The same
        // hour:min:sec format applies; for example, 3.2 s elapsed shows 0:0:6.
        while (true)
        {
            TimeSpan elapsed = DateTime.Now.Subtract(startColdTime);
            TimeSpan remaining = new TimeSpan(0, 0, (int)(10 - elapsed.TotalSeconds));
            int hour = (int)remaining.TotalHours;
            int min = remaining.Minutes;
            int sec = remaining.Seconds;
            if (elapsed.TotalSeconds > 10)
            {
                celebration_Cooldown.SetActive(false);
                celebrationStart.SetActive(false);
                celebration.SetActive(true);
                SaveData.Instance.CurrentCelebrationType = CelebrationType.Ready;
                yield break;
            }
            else
            {
                celebration_ColdTime.text = hour + ":" + min + ":" + sec;
            }
            yield return null;
        }
    }
    /// <summary>
    /// 定时更新任务
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateTaskAsync()
    {
        // Every frame measures time since the saved TaskUpdateTime. Past 28800 s, or eight hours,
        // it zeroes the progress and clears the claimed flag of the first DEFAULT_TASK_COUNT
        // tasks, then saves the current time as the new start. Otherwise it shows the remaining
        // time; for example, 100 s elapsed leaves 28700 s, shown as 7:58:20. The start time is
        // saved, so a refresh that fell due while the game was closed happens on the first frame.
        while (true)
        {
            TimeSpan elapsed = DateTime.Now.Subtract(SaveData.Instance.TaskUpdateTime);
            TimeSpan remaining = new TimeSpan(0, 0, (int)(28800 - elapsed.TotalSeconds));
            int hour = (int)remaining.TotalHours;
            int min = remaining.Minutes;
            int sec = remaining.Seconds;
            if (elapsed.TotalSeconds > 28800)
            {
                for (int i = 0; i < GameDefines.DEFAULT_TASK_COUNT; i++)
                {
                    SaveData.Instance.TaskList[i] = 0;
                    SaveData.Instance.GetTaskRewardList[i] = false;
                }
                SaveData.Instance.TaskUpdateTime = DateTime.Now;
                // The task view may not exist yet, so both the refresh and the countdown text are
                // skipped while its handler is null.
                if (MonoSingleton<UIManager>.Instance.GetHandler<TaskViewHandler>() != null)
                    MonoSingleton<UIManager>.Instance.GetHandler<TaskViewHandler>().UpdateAllTask();
            }
            else
            {
                if (MonoSingleton<UIManager>.Instance.GetHandler<TaskViewHandler>() != null)
                    MonoSingleton<UIManager>.Instance.GetHandler<TaskViewHandler>().View.timeText.text = hour + ":" + min + ":" + sec;
            }
            yield return null;
        }
    }
}
