using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// Buildings and map (issue 5): office upgrades, the map with hearts, celebrations, the buff shop,
/// the tourist, PvP and the leaderboard, each from its button. States that take long to reach by
/// play (level 5, hearts, a working cat) are written into the save of a first start before the run.
/// </summary>
public class MapTests
{
    internal const string Main = "Canvas/UI_MainGameView", Map = "Canvas/UI_MapView", Note = "Canvas/UI_CeleNotificationView";
    const string Office = "Canvas/UI_OfficeView", Cele = "Canvas/UI_CelebrationView", Shop = "Canvas/UI_BuffShopView";
    // "show --" 打印 "not found: --"，用来把输出分段
    internal const string Mark = "show --";

    // 第一次启动（同意用户协议；教程给的钱，共 1.12M）留下的存档和 PlayerPrefs
    static readonly Lazy<string> First = new Lazy<string>(() =>
    {
        var run = new GameRun();
        run.Play("click Canvas/UserAgreement_Panel(Clone)/YBtn");
        return run.DataDir;
    });

    /// <summary>A run that resumes from the first start's save after edit (and extra PlayerPrefs).</summary>
    internal static GameRun Prepared(Action<JObject> edit, Action<JObject> prefs = null)
    {
        var run = new GameRun();
        Directory.CreateDirectory(Path.Combine(run.DataDir, "Data"));
        JObject save = JObject.Parse(File.ReadAllText(Path.Combine(First.Value, "Data", "Save")));
        JObject pp = JObject.Parse(File.ReadAllText(Path.Combine(First.Value, "PlayerPrefs.json")));
        edit(save);
        prefs?.Invoke(pp);
        File.WriteAllText(Path.Combine(run.DataDir, "Data", "Save"), save.ToString());
        File.WriteAllText(Path.Combine(run.DataDir, "PlayerPrefs.json"), pp.ToString());
        return run;
    }

    /// <summary>Level 5 (the map button shows), the map's tutorial done.</summary>
    internal static void AtMap(JObject save)
    {
        save["Level"] = 5;
        save["FirstGoInside"] = false;
    }

    internal static JObject Num(long v)
    {
        var numbers = new JArray();
        do { numbers.Add(v % 1000); v /= 1000; } while (v > 0);
        return new JObject { ["units"] = numbers.Count - 1, ["numbers"] = numbers };
    }

    internal static long Val(JToken n)
    {
        return n["numbers"].Select((x, i) => (long)x * (long)Math.Pow(1000, i)).Sum();
    }

    // "11.366K" -> 11366
    static long Parse(string shown)
    {
        Match m = Regex.Match(shown, @"^([\d.]+)([KMB]?)$");
        return (long)Math.Round(double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) * Math.Pow(1000, " KMB".IndexOf(m.Groups[2].Value.PadLeft(1))));
    }

    internal static string[] Parts(string screen) => screen.Split("not found: --\n");

    [Fact]
    public void OfficeLevelUpPaysRaisesTheBuildingAndRunsTheBuildTimerFromLevelThree()
    {
        // 价格 = (等级+1) × MaxEmployeeLevel × 1M：MaxEmployeeLevel 2 时 2M、4M、6M、8M
        var run = Prepared(s => { s["Money"] = Num(15000000); s["MaxEmployeeLevel"] = 2; });
        string b1 = Office + "/buildingItem_01", b2 = Office + "/buildingItem_02";
        string[] p = Parts(run.Play("show " + Main, "click " + Main + "/btn_Office", "wait 1", "show " + b1, Mark,
            "click " + Office + "/btn_BuildingLevelUP_01", "wait 0.5", "show " + b1, "show " + Main, "show " + Map + "/GoldAllText", Mark,
            "click " + Office + "/btn_BuildingLevelUP_01", "wait 0.5", "click " + Office + "/btn_BuildingLevelUP_01", "wait 0.5", "show " + Office + "/text_Time",
            "click " + Office + "/btn_BuildingLevelUP_02", Mark, "click " + Office + "/btn_Ad", "wait 0.5", "click " + Office + "/btn_BuildingLevelUP_02", "wait 0.5",
            "show " + b1, "show " + b2));

        Assert.Null(GameRun.Shown(p[0], Main + "/btn_Enter"));   // 地图要 5 级
        Assert.Equal("0", GameRun.Shown(p[0], b1 + "/LevelText1"));
        Assert.Equal("Build", GameRun.Shown(p[0], b1 + "/Btn_Purchase/CanLevelUP/LevelUp"));
        Assert.Equal("2M", GameRun.Shown(p[0], b1 + "/Btn_Purchase/CanLevelUP/LevelUpGoldText"));
        // 升级：付钱、等级、金币上限、工位；主界面和地图界面跟着变
        Assert.Equal("1", GameRun.Shown(p[1], b1 + "/LevelText1"));
        Assert.Equal("0/10aa", GameRun.Shown(p[1], b1 + "/GoldText"));
        Assert.Equal("4M", GameRun.Shown(p[1], b1 + "/Btn_Purchase/CanLevelUP/LevelUpGoldText"));
        Assert.Equal("Upgrade", GameRun.Shown(p[1], b1 + "/Btn_Purchase/CanLevelUP/LevelUp"));
        Assert.Equal("0", GameRun.Shown(p[1], Main + "/text_MoneyTexts_0"));
        Assert.Equal("Not built", GameRun.Shown(p[1], Main + "/text_MoneyTexts_1"));
        Assert.Equal("13M", GameRun.Shown(p[1], Main + "/text_MoneyText_All"));
        Assert.Equal("13M", GameRun.Shown(p[1], Map + "/GoldAllText"));
        // 3 级起建造计时：所有升级按钮停用，广告减 600 秒
        Assert.StartsWith("00:09:5", GameRun.Shown(p[2], Office + "/text_Time"));
        Assert.Contains("not interactable: " + Office + "/btn_BuildingLevelUP_02", p[2]);
        Assert.Contains("ad shown: reward", p[3]);
        Assert.Equal("8M", GameRun.Shown(p[3], b1 + "/Btn_Purchase/NeedMoneyLevelUP/LevelUpGoldText"));
        Assert.Equal("1", GameRun.Shown(p[3], b2 + "/LevelText1"));

        JObject save = run.Save;
        JToken house = save["Buildings"]["0"];
        Assert.Equal(3, (int)house["buildingLv"]);
        Assert.Equal(3, (int)house["EmployeeMaxCount"]);
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 30 }, house["maxGoldNum"]["numbers"].ToObject<int[]>());
        Assert.Equal(1, (int)save["Buildings"]["1"]["buildingLv"]);
        Assert.Equal(1000000, Val(save["Money"]));
        Assert.Equal(3, (int)save["AchievementList"][3]);
        Assert.Equal(1, (int)save["TaskList"][1]);
    }

    [Fact]
    public void MapShowsHeartsAndItsShopSellsBuffsThatRaiseEarnings()
    {
        // 5 级，40 颗心，10 级猫（每次 1024）在 1 号建筑工作
        var run = Prepared(s =>
        {
            AtMap(s);
            s["Heart"] = Num(40);
            s["Employees"]["0"]["EpyData"] = s["EmployeeDatas"][9];
            s["Employees"]["0"]["IsWorking"] = true;
            s["Buildings"]["0"]["buildingLv"] = 1;
            s["Buildings"]["0"]["EmployeeMaxCount"] = 1;
            s["Buildings"]["0"]["EmployeeCount"] = 1;
        });
        string earned = "show " + Main + "/text_MoneyTexts_0", close = "click " + Note + "/btn_Close", row = "click " + Shop + "/layoutForBuff/#";
        string[] p = Parts(run.Play("show " + Main, "click " + Main + "/btn_Enter", "wait 1", "show " + Map, "click " + Map + "/btn_Shop", "wait 1",
            "show " + Shop, Mark, row + "4/#2", "wait 1", "show " + Note, "show " + Main + "/text_AdTime", close, "wait 1", row + "0/#2", "wait 1.5",
            earned, Mark, "wait 3", earned, Mark, close, "wait 1", row + "3/#2", "wait 1", "show " + Note, Mark,
            "click " + Shop + "/btn_Back", "wait 1", "click " + Map + "/btn_Staffonly", "click " + Main + "/btn_Setting", "wait 1", "show Canvas/UI_SettingView"));

        Assert.Equal("Map", GameRun.Shown(p[0], Main + "/btn_Enter"));
        Assert.Equal("40", GameRun.Shown(p[0], Map + "/heartAllText"));
        Assert.Equal("1.12M", GameRun.Shown(p[0], Map + "/GoldAllText"));
        // 商店：表里的 5 个 buff 和价格
        var rows = Regex.Matches(p[0], @"layoutForBuff/BuffItem\(Clone\)/BuffItem\(Clone\)_(1|2/.*): (.*)").Select(m => m.Groups[2].Value).ToArray();
        Assert.Equal(new[] { "All cats earn 10% more gold", "30", "Lucky bell: a shiny bell for your cats", "10", "Cozy cushion: your cats nap in comfort", "15",
            "Fish snack: a tasty treat for everyone", "20", "Double speed for 5 minutes", "5" }, rows);
        // buff 4：通知，双倍速度计时
        Assert.Equal("Double speed for 5 minutes", GameRun.Shown(p[1], Note + "/Panel_CelebrationGetBuff/text_BUffDes_CelebrationGetBuff"));
        Assert.Equal("Double speed is active", GameRun.Shown(p[1], Note + "/Panel_CelebrationGetBuff/text_BUffDes_State"));
        Assert.StartsWith("00:04:5", GameRun.Shown(p[1], Main + "/text_AdTime"));
        // buff 0 之后每次 1024 + 102；双倍速度下 3 秒至少 5 次
        long gained = Parse(GameRun.Shown(p[2], Main + "/text_MoneyTexts_0")) - Parse(GameRun.Shown(p[1], Main + "/text_MoneyTexts_0"));
        Assert.Equal(0, gained % 1126);
        Assert.InRange(gained / 1126, 5, 7);
        // 心不够：通知，不扣心
        Assert.Equal("Not enough hearts", GameRun.Shown(p[3], Note + "/Panel_CelebrationNeedPop/Text"));
        // 设置界面列出买到的 buff
        var bought = Regex.Matches(p[4], @"grid_Buff/text_Buff\(Clone\): (.*)").Select(m => m.Groups[1].Value);
        Assert.Equal(new[] { "All cats earn 10% more gold", "Double speed for 5 minutes" }, bought);

        JObject save = run.Save;
        Assert.Equal(5, Val(save["Heart"]));
        Assert.Equal(new[] { true, false, false, false, true }, save["GetBuffList"].ToObject<bool[]>());
    }

    [Fact]
    public void CelebrationUnlocksStartsPaysAndCoolsDownToReady()
    {
        var run = Prepared(AtMap);
        string close = "click " + Note + "/btn_Close", row = "click " + Cele + "/layoutForCelebration/#";
        string[] p = Parts(run.Play("click " + Main + "/btn_Enter", "wait 1", "click " + Map + "/btn_CelebrationSelection", "wait 1", "show " + Cele,
            row + "1/#8", "wait 1", "show " + Note, close, "wait 1", Mark, row + "0/#8", "wait 1", "show " + Note, close, "wait 1", Mark,
            row + "0/#7", "wait 1", "show " + Note, "click " + Note + "/Panel_CelebrationStart/btn_AdStart_CelebrationStart", "wait 1.5", "show " + Map, Mark,
            "click " + Map + "/btn_CelebrationSelection", "wait 1", row + "0/#7", "wait 1", "show " + Note, close, "wait 1", Mark,
            "click " + Cele + "/btn_WatchAdReduceTime", "wait 2", "show " + Map, "show " + Note, Mark, "wait 10", "show " + Map));

        // 表里的 4 个庆典
        var names = Regex.Matches(p[0], @"CelebrationItem\(Clone\)_1: (.*)").Select(m => m.Groups[1].Value);
        Assert.Equal(new[] { "Cat Party", "Fireworks Night", "Dried Fish Festival", "King Cat Gala" }, names);
        var prices = Regex.Matches(p[0], @"CelebrationItem\(Clone\)_8_0_0: (.*)").Select(m => m.Groups[1].Value);
        Assert.Equal(new[] { "0", "10", "30", "60" }, prices);
        Assert.Equal("2 min", GameRun.Shown(p[0], Cele + "/layoutForCelebration/CelebrationItem(Clone)/CelebrationItem(Clone)_2"));
        // 心不够解锁 2 号：通知；1 号免费解锁
        Assert.Equal("Not enough hearts", GameRun.Shown(p[0], Note + "/Panel_CelebrationNeedPop/Text"));
        Assert.Equal("Cat Party", GameRun.Shown(p[1], Note + "/Panel_CelebrationUnLock/text_Name_CelebrationUnLock"));
        // 开始通知；看广告开始后地图倒计时
        Assert.Equal("5 - 7", GameRun.Shown(p[2], Note + "/Panel_CelebrationStart/text_HeartText_CelebrationStart"));
        Assert.Equal("Cat Party", GameRun.Shown(p[2], Map + "/celebrationStart/celebration_Name"));
        Assert.StartsWith("0:1:5", GameRun.Shown(p[2], Map + "/celebrationStart/celebration_Time"));
        // 进行中再开始：还不能开始
        Assert.Equal("The celebration is not ready yet", GameRun.Shown(p[3], Note + "/Panel_NotReady/Text"));
        // 广告减时间：结束，付心和金币（广告开始的双倍），冷却
        long hearts = long.Parse(GameRun.Shown(p[4], Note + "/Panel_CelebrationReward/text_HeartText_CelebrationReward"));
        Assert.InRange(hearts, 10, 15);
        Assert.Equal(hearts.ToString(), GameRun.Shown(p[4], Map + "/heartAllText"));
        Assert.StartsWith("0:0:", GameRun.Shown(p[4], Map + "/celebration_Cooldown/celebration_ColdTime"));
        Assert.Null(GameRun.Shown(p[4], Map + "/celebrationStart/celebration_Name"));
        long gold = Parse(GameRun.Shown(p[4], Note + "/Panel_CelebrationReward/text_GoldText_CelebrationReward"));
        Assert.InRange(gold, 2000, 3000);
        // 10 秒冷却后可以再开
        Assert.Null(GameRun.Shown(p[5], Map + "/celebration_Cooldown/celebration_ColdTime"));

        JObject save = run.Save;
        Assert.Equal(4, (int)save["CurrentCelebrationType"]);
        Assert.Equal(new[] { true, false, false, false }, save["UnlockCelebrationList"].ToObject<bool[]>());
        Assert.Equal(hearts, Val(save["Heart"]));
        Assert.Equal(1120000 + gold, Val(save["Money"]));
    }

    [Fact]
    public void PvpShowsRivalsFightsOnTheMapAndPaysRankRewardsOnce()
    {
        // 已赢 7 场：第 1 个段位奖励（要 >6）可领，第 2 个（要 >12）不行
        var run = Prepared(s => { }, pp => pp["rankNumber"] = 7);
        string pvp = "Canvas/UI_PvpRankView", reward = "click " + pvp + "/rankItemTransform/#";
        var commands = new List<string> { "click " + Main + "/btn_Pvp", "wait 1", "show " + pvp, "send " + pvp + " OpenMap", "wait 0.5",
            reward + "1/#0", reward + "0/#0", "wait 1", reward + "0/#0", "show " + Map + "/PKView", Mark };
        // 点第一个在线的对手（离线的不能点，PK 后排行界面关上）
        commands.AddRange(Enumerable.Range(0, 21).Select(i => "click " + pvp + "/PlayerPK_" + i));
        commands.AddRange(new[] { "wait 1", Mark, "show " + Map + "/PKView", "send " + Map + " Attack_Player", "wait 7", Mark, "show " + Map + "/PKView" });
        string[] p = Parts(run.Play(commands.ToArray()));

        var names = new HashSet<string>(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Datas", "Textual", "PvpNameData.csv")).Skip(1).Select(l => l.Split(',')[1]));
        for (int i = 0; i < 21; i++)
        {
            Assert.Contains(GameRun.Shown(p[0], pvp + "/PlayerName_" + i), names);
            Assert.Contains(GameRun.Shown(p[0], pvp + "/Online_" + i), new[] { "在线", "离线" });
        }
        Assert.InRange(int.Parse(GameRun.Shown(p[0], pvp + "/DefeatNumber_0")), 370, 389);
        Assert.InRange(int.Parse(GameRun.Shown(p[0], pvp + "/DefeatNumber_20")), 10, 19);
        Assert.Matches(@"^47:\d+:\d+$", GameRun.Shown(p[0], pvp + "/text_CountDown"));
        // 奖励只领一次：领过的按钮收起
        Assert.Contains("inactive: " + pvp + "/rankItemTransform/#0/#0", p[0]);
        Assert.Contains("inactive: " + Map + "/PKView", p[0]);
        // PK：地图的 PK 界面打开，攻击看广告，3 + 3 秒后分出胜负并关上
        Assert.DoesNotContain("inactive: " + Map + "/PKView", p[2]);
        Assert.Contains("ad shown: reward", p[2]);
        Assert.Contains("inactive: " + Map + "/PKView", p[3]);

        JObject save = run.Save;
        Assert.Equal(new[] { true, false }, save["GetPvpRankRewardList"].Take(2).Select(x => (bool)x));
        Assert.Equal(1120000 + 66666, Val(save["Money"]));
        Assert.InRange((int)run.Prefs["rankNumber"], 7, 8);   // 胜了才加一
        Assert.Equal("2", (string)run.Prefs["IsJiLu"]);
    }

    [Fact]
    public void LeaderboardMakesFortyRivalsOnceAndRemembersABuyOut()
    {
        var run = Prepared(s => { });
        // 排行榜物体会被 Random_Name_English 里的 name 改名，按下标找
        string rows = "Canvas/UI_TopTenView/#0/ScrollView/Viewport/GeneratePos/#0";
        string first = run.Play("click " + Main + "/btn_TopTen", "wait 1", "show Canvas/UI_TopTenView", "click " + rows + "/Btn_Challenge",
            "send " + rows + " Challenge", "wait 1");
        JObject prefs = run.Prefs;
        string second = run.Play("click " + Main + "/btn_TopTen", "wait 1", "show Canvas/UI_TopTenView");

        var rivals = Enumerable.Range(0, 40).ToDictionary(i => (string)prefs["Random_Name_" + i], i => (int)prefs["Random_Gold_" + i]);
        var shown = new List<string>();
        foreach (string screen in new[] { first, second })
        {
            var names = Regex.Matches(screen, @"GeneratePos/Item\(Clone\)/text_Name: (.*)").Select(m => m.Groups[1].Value).ToList();
            var points = Regex.Matches(screen, @"GeneratePos/Item\(Clone\)/text_integral: (.*)").Select(m => int.Parse(m.Groups[1].Value)).ToList();
            // 40 个对手加上"我"（1000 分），按分数从高到低；第二次启动是同样的对手
            Assert.Equal(41, names.Count);
            Assert.Equal(points.OrderByDescending(x => x), points);
            Assert.All(names, n => Assert.True(n == "我" || rivals[n] == points[names.IndexOf(n)]));
            Assert.Equal("排名:" + (names.IndexOf("我") + 1), Regex.Match(screen, @"PlayerInformtion/Rank: (.*)").Groups[1].Value);
            shown.Add(string.Join("|", names));
        }
        Assert.Equal(shown[0], shown[1]);
        // 挑战按钮只在对手分数低于 MaxEmployeeLevel 时可点（从不），所以直接调 Challenge：收购记在对手名下，下次启动还在
        string top = rivals.OrderByDescending(x => x.Value).First().Key;
        Assert.Contains("not interactable: " + rows + "/Btn_Challenge", first);
        Assert.Equal("已收购", (string)prefs[top]);
        Assert.DoesNotContain("Btn_Challenge/Text", first.Substring(0, first.IndexOf("not interactable")));
        Assert.Equal(new[] { "已收购" }, Regex.Matches(second, @"Item\(Clone\)/Btn_Challenge/Text: (.*)").Select(m => m.Groups[1].Value));
    }
}

/// <summary>The tourist needs 120 s of play, so it runs in its own class (in parallel with the others).</summary>
public class MapTouristTests
{
    [Fact]
    public void ResumedCelebrationPaysNewOneBringsPeopleAndTheTouristComesAfterTwoMinutes()
    {
        const string Main = MapTests.Main, Map = MapTests.Map, Note = MapTests.Note;
        // 1 号庆典进行了 90 秒时退出的存档：接着倒计时
        var run = MapTests.Prepared(s =>
        {
            MapTests.AtMap(s);
            s["CurrentCelebrationType"] = 0;
            s["CelebrationStartTime"] = DateTime.Now.AddSeconds(-90);
            s["CelebrationGoldReward"] = MapTests.Num(1000);
            s["CelebrationHeartReward"] = MapTests.Num(6);
            s["UnlockCelebrationList"][0] = true;
        });
        string tourist = "Canvas/UI_TouristView", receive = "Canvas/UI_NotificationView/Panel_TouristReceive";
        string[] p = MapTests.Parts(run.Play("click " + Main + "/btn_Enter", "wait 1", "show " + Map, MapTests.Mark, "wait 25", "show " + Map, "show " + Note, MapTests.Mark,
            "wait 11", "click " + Map + "/btn_CelebrationSelection", "wait 1", "click Canvas/UI_CelebrationView/layoutForCelebration/#0/#7", "wait 1",
            "click " + Note + "/Panel_CelebrationStart/btn_Start_CelebrationStart", "wait 4", "click " + Map + "/Create_Point/#6", "click " + Map + "/Create_Point/#7",
            "show " + tourist, MapTests.Mark, "wait 80", "show " + tourist, "click " + tourist + "/go_Tourist", "wait 1", "show " + receive,
            "click " + receive + "/btn_Receive_TouristReceive", "wait 1"));

        Assert.Equal("Cat Party", GameRun.Shown(p[0], Map + "/celebrationStart/celebration_Name"));
        Assert.StartsWith("0:0:", GameRun.Shown(p[0], Map + "/celebrationStart/celebration_Time"));
        // 到时：付心和金币，奖励通知，冷却
        Assert.Equal("6", GameRun.Shown(p[1], Map + "/heartAllText"));
        Assert.Equal("6", GameRun.Shown(p[1], Note + "/Panel_CelebrationReward/text_HeartText_CelebrationReward"));
        Assert.NotNull(GameRun.Shown(p[1], Map + "/celebration_Cooldown/celebration_ColdTime"));
        // 冷却后开新的 1 号庆典：7 个游客走上地图；游客界面还没来
        Assert.Contains("not clickable: " + Map + "/Create_Point/#6", p[2]);
        Assert.Contains("not found: " + Map + "/Create_Point/#7", p[2]);
        Assert.Contains("not found: " + tourist, p[2]);
        // 两分钟后游客来了；点它是游客奖励通知，领取付 Reward × 710
        Assert.DoesNotContain(": " + tourist, p[3]);
        Assert.Equal("14.22K", GameRun.Shown(p[3], receive + "/text_GoldText_TouristReceive"));

        JObject save = run.Save;
        Assert.Equal(6, MapTests.Val(save["Heart"]));
        Assert.Equal(1120000 + 1000 + 4 * 710, MapTests.Val(save["Money"]));
        Assert.Equal(0, (int)save["CurrentCelebrationType"]);
    }
}
