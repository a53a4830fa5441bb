/*
 * Holds all persistent player state as a lazily loaded singleton. Instance loads the save file
 * through IOHelper on first access and caches it. GetDefaultSaveData builds a fresh state: lists
 * are sized from GameDefines counts, five buildings get sprites and indices, static tables come
 * from DataManager, and a language index is chosen from the system language. Callers index these
 * lists directly by achievement, task or building number, so their lengths must match the
 * GameDefines counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
public class SaveData
{
    private static SaveData instance;

    public bool MuteBgm { get; set; }
    public bool MuteEffect { get; set; }
    public float BgmVolume { get; set; }
    public float EffectVolume { get; set; }
    public bool IsOne { get; set; }
    //心
    public Number Heart { get; set; }

    public Number Money { get; set; }
    /// <summary>
    /// A new save starts this list with five entries, each zero.
    /// </summary>
    public List<Number> MoneyCollectionList { get; set; }
    public Number Reward { get; set; }

    public int Level { get; set; }//猫咪扭蛋机等级
    public int Exp { get; set; }//猫咪扭蛋机经验

    public int GetDairyCount { get; set; }//观看广告领取金币次数
    public int LastGetDairyDay { get; set; }//上一次的观看广告的天数时间
    public DateTime LastGetDairyTime { get; set; }//上次观看广告的具体时间

    public int MaxEmployeeLevel { get; set; }//员工金钱等级,同时限制三员工特色变化时期

    /// <summary>
    /// A new save has keys 0 to DEFAULT_GRID_COUNT-1. AddEmployeeToDict appends at key Count, which
    /// only works while the keys stay contiguous from 0.
    /// </summary>
    public Dictionary<int, EmployeeContainer> Employees { get; set; }//员工信息
    public Dictionary<int, BuildingData> Buildings { get; set; }//建筑物
    //游戏相关数据
    public bool FirstGame { get; set; }
    public bool FirstGoInside { get; set; }
    public DateTime LeftTime { get; set; }//上次离线时间
    public DateTime CelebrationStartTime { get; set; }//庆典开始结束时间
    public DateTime CelebrationColdTime { get; set; }//庆典冷却时间（由于间隔仅30秒，故大庆典可以第二天继续，小庆典得等冷却时间）

    /// <summary>
    /// 排名开始时间
    /// </summary>
    public DateTime RankStartTime { get; set; }
    /// <summary>
    /// 疯狂购买开始时间
    /// </summary>
    public DateTime BuyStartTime { get; set; }
    /// <summary>
    /// 排名世界开始时间
    /// </summary>
    public DateTime RankWorldStartTime { get; set; }
    /// <summary>
    /// 速度加倍开始时间
    /// </summary>
    public DateTime SpeedStartTime { get; set; }
    /// <summary>
    /// 快速通关开始时间
    /// </summary>
    public DateTime ExpressStartTime { get; set; }
    public Number CelebrationGoldReward { get; set; }//庆典的金币奖励
    public Number CelebrationHeartReward { get; set; }//庆典的心奖励

    public DateTime TaskUpdateTime { get; set; }//每日任务的更新时间

    public AdType adType { get; set; }
    public RankType rankType { get; set; }
    public ExpressType expressType { get; set; }
    public RankWorld rankWorldType { get; set; }

    public CelebrationType CurrentCelebrationType { get; set; }//当前庆典举办的进度,分别对应可触发,触发中,可结束,已结束

    /// <summary>
    /// A new save holds exactly seven false entries.
    /// </summary>
    public List<bool> HasGetDailyGold { get; set; }//每日金币是否领取（取7个选项）
    public DayOfWeek CurrentWeek { get; set; }//用于判断需不需要进行领取每日金币的更新

    /// <summary>
    /// 离线每秒赚取金币
    /// </summary>
    public Number MoneyPerSec { get; set; }
    /// <summary>
    /// 上一次计算完获得的金币
    /// </summary>
    public Number GetMoneyLastTime { get; set; }
    /// <summary>
    /// 速度加倍的总时间
    /// </summary>
    public float SpeedUpTotalTime { get; set; }
    /// <summary>
    /// 速度加倍bu
    /// </summary>
    public float SpeedBuildTime { get; set; }
    /// <summary>
    /// 疯狂购买时间
    /// </summary>
    public float MoneyTime { get; set; }

    public List<EmployeeData> EmployeeDatas { get; set; }//存放解锁的角色
    /// <summary>
    /// Holds one progress value per achievement; the achievement view treats an entry as complete
    /// only when it equals that achievement's Num.
    /// </summary>
    public List<int> AchievementList { get; set; }//成就列表数据
    /// <summary>
    /// Runs parallel to AchievementList by index; the achievement view sets an entry to true when
    /// it pays that reward.
    /// </summary>
    public List<bool> GetAchievementRewardList { get; set; }//领取的动态数据

    public List<RectTransform> transformPanel { get; set; }

    public List<bool> GetPvpRankRewardList { get; set; }//领取的竞技场奖励数据

    public List<int> TaskList { get; set; }//首界面的任务值
    public List<bool> GetTaskRewardList { get; set; }//是否领取任务的奖励

    public List<bool> GetBuffList { get; set; }//领取的buff列表
    public List<bool> UnlockCelebrationList { get; set; }//猫咪庆典解锁列表

    public List<StoryData> StoryDatas { get; set; }//已完成的剧情

    public DataPlayerAttributes playerInfo { get; set; }

    /// <summary>
    /// Empty in a new save.
    /// </summary>
    public Dictionary<int, float> catPurchasePrice { get; set; }
    public float purchasePriceIncrement { get; set; }

    public DateTime lastSupplyTime { get; set; }//上一次加练时间

    /// <summary>
    /// 当前播放的故事索引
    /// </summary>
    public int StoryIdx { get; set; }
    /// <summary>
    /// Indexes the per-language string arrays such as Name, Description and CodeString.
    /// GetDefaultSaveData sets 0 for Chinese through 5 for German.
    /// </summary>
    public int Language { get; set; }

    public List<CodeStringData> CodeStringDatas { get; set; }
    public List<ViewStringData> ViewStringDatas { get; set; }

    /// <summary>
    /// Caches the object only when loading yields a SaveData. If IOHelper returns null or another
    /// type, `as` gives null, instance stays null and every access tries loading again.
    /// </summary>
    public static SaveData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = IOHelper.GetData(GameDefines.SAVEDATA_FILENAME, typeof(SaveData)) as SaveData;
            }
            return instance;
        }
    }

    /// <summary>
    /// Date fields start at the current local time, so timers and cooldowns count from the moment
    /// the save is created.
    /// </summary>
    public static SaveData GetDefaultSaveData()
    {
        SaveData saveData = new SaveData
        {
            MuteBgm = false,
            MuteEffect = false,
            FirstGame = true,
            FirstGoInside = true,
            BgmVolume = 1f,
            EffectVolume = 1f,
            Heart = new Number("0 N"),
            Money = new Number("20000 N"),
            MoneyCollectionList = new List<Number> {new Number("0"), new Number("0") , new Number("0"), new Number("0"), new Number("0")},
            Reward = new Number("0"),
            Level = 1,
            Exp = 0,
            MaxEmployeeLevel = 1,
            Employees = new Dictionary<int, EmployeeContainer>(),
            Buildings = new Dictionary<int, BuildingData>(),
            LeftTime = DateTime.Now,
            CelebrationStartTime = DateTime.Now,
            CelebrationColdTime = DateTime.Now,
            CelebrationGoldReward = Number.Zero,
            CelebrationHeartReward = Number.Zero,
            TaskUpdateTime = DateTime.Now,
            RankStartTime = DateTime.Now,
            ExpressStartTime = DateTime.Now,
            SpeedStartTime = DateTime.Now,
            RankWorldStartTime = DateTime.Now,
            BuyStartTime = DateTime.Now,
            HasGetDailyGold = new List<bool>(7) { false, false, false, false, false, false, false },
            adType = AdType.Ready,
            rankType = RankType.Ready,
            expressType = ExpressType.Ready,
            rankWorldType = RankWorld.Ready,
            CurrentCelebrationType = CelebrationType.Ready,
            CurrentWeek = DateTime.Now.DayOfWeek,
            MoneyPerSec = Number.Zero,
            GetMoneyLastTime = Number.Zero,
            SpeedUpTotalTime = 0,
            SpeedBuildTime = 0,
            MoneyTime = 0
        };
        // Keys run 0 to count-1 to match direct indexing. The Buildings[4] lines below need
        // DEFAULT_BUILDINGS_COUNT of at least 5, or the indexer throws KeyNotFoundException.
        for (int j = 0; j < GameDefines.DEFAULT_GRID_COUNT; j++)
        {
            saveData.Employees.Add(j, new EmployeeContainer());
        }
        for (int i = 0; i < GameDefines.DEFAULT_BUILDINGS_COUNT; i++)
        {
            saveData.Buildings.Add(i, new BuildingData());
        }
        // The capacity argument only reserves space; the list stays empty until the loops add one
        // entry per achievement, which makes indexing by achievement number valid.
        saveData.AchievementList = new List<int>(GameDefines.DEFAULT_ACHIEVEMENT_COUNT);
        saveData.GetAchievementRewardList = new List<bool>(GameDefines.DEFAULT_ACHIEVEMENT_COUNT);
        for (int i = 0; i < GameDefines.DEFAULT_ACHIEVEMENT_COUNT; i++)
        {
            saveData.AchievementList.Add(0);
        }
        for (int i = 0; i < GameDefines.DEFAULT_ACHIEVEMENT_COUNT; i++)
        {
            saveData.GetAchievementRewardList.Add(false);
        }
        saveData.GetPvpRankRewardList = new List<bool>(GameDefines.DEFAULT_PVP_COUNT); //领取竞技场奖励列表
        saveData.transformPanel = new List<RectTransform>();
        for (int i = 0; i < GameDefines.DEFAULT_PVP_COUNT; i++)
        {
            saveData.GetPvpRankRewardList.Add(false);
        }

        saveData.TaskList = new List<int>(GameDefines.DEFAULT_TASK_COUNT);//任务数据
        saveData.GetTaskRewardList = new List<bool>(GameDefines.DEFAULT_TASK_COUNT);//领取任务奖励列表
        for (int i = 0; i < GameDefines.DEFAULT_TASK_COUNT; i++)
        {
            saveData.TaskList.Add(0);
        }
        for (int i = 0; i < GameDefines.DEFAULT_TASK_COUNT; i++)
        {
            saveData.GetTaskRewardList.Add(false);
        }
        saveData.GetBuffList = new List<bool>(GameDefines.DEFAULT_BUFF_COUNT);
        saveData.UnlockCelebrationList = new List<bool>(GameDefines.DEFAULT_CELEBRATION_COUNT);
        for (int i = 0; i < GameDefines.DEFAULT_BUFF_COUNT; i++)
        {
            saveData.GetBuffList.Add(false);
        }
        for (int i = 0; i < GameDefines.DEFAULT_CELEBRATION_COUNT; i++)
        {
            saveData.UnlockCelebrationList.Add(false);
        }

        saveData.Buildings[0].buildingSprite = "Sprites/building//build01";
        saveData.Buildings[1].buildingSprite = "Sprites/building//build02";
        saveData.Buildings[2].buildingSprite = "Sprites/building//build03";
        saveData.Buildings[3].buildingSprite = "Sprites/building//build04";
        saveData.Buildings[4].buildingSprite = "Sprites/building//build05";
        saveData.Buildings[0].index = 0;
        saveData.Buildings[1].index = 1;
        saveData.Buildings[2].index = 2;
        saveData.Buildings[3].index = 3;
        saveData.Buildings[4].index = 4;

        saveData.playerInfo = new DataPlayerAttributes();
        saveData.playerInfo.name = "";
        saveData.playerInfo.title = "Admin";
        saveData.playerInfo.photo = 1;//存放玩家头像信息 暂无

        saveData.catPurchasePrice = new Dictionary<int, float>();
        saveData.purchasePriceIncrement = 0.07f;

        // These properties are still null on a new object, so each branch runs. The save then
        // holds the same list objects as DataManager, not copies, so editing one changes the
        // other.
        if (saveData.EmployeeDatas == null)
        {
            saveData.EmployeeDatas = DataManager.EmployeeDatas;
        }
        if (saveData.StoryDatas == null)
        {
            saveData.StoryDatas = DataManager.StoryDatas;
        }
        if (saveData.CodeStringDatas == null)
        {
            saveData.CodeStringDatas = DataManager.CodeStringDatas;
        }
        if (saveData.ViewStringDatas == null)
        {
            saveData.ViewStringDatas = DataManager.ViewStringDatas;
        }
        // -1 is not a valid list index, so no story is selected until one is set.
        saveData.StoryIdx = -1;

        //数据中的language语言在这赋初值
        string systemLanguage = Application.systemLanguage.ToString();
        if (systemLanguage == "Chinese")
        {
            saveData.Language = 0;
        }
        if (systemLanguage == "English")
        {
            saveData.Language = 1;
        }
        if (systemLanguage == "Japanese")
        {
            saveData.Language = 2;
        }
        if (systemLanguage == "French")
        {
            saveData.Language = 3;
        }
        if (systemLanguage == "Korean")
        {
            saveData.Language = 4;
        }
        if (systemLanguage == "German")
        {
            saveData.Language = 5;
        }

        // Applies the chosen language index before the new save is returned.
        Translate.Instance.translate(saveData.Language);

        saveData.lastSupplyTime = DateTime.Now;
        return saveData;
    }
    public void AddEmployeeToDict()
    {
        // The new key equals the current count, so keys 0..n-1 gain key n. If a key equal to Count
        // already exists, Dictionary.Add throws ArgumentException.
        int idx = Employees.Count;
        Employees.Add(idx, new EmployeeContainer());
    }
}
