/*
 * End-to-end tests of the map, office, buff shop, celebrations, PvP and leaderboard, driven
 * through GameRun. Most tests copy the save and PlayerPrefs left by one shared first start, edit
 * them with small helpers such as AtMap and WorksInBuildingOne, then play one command script. The
 * script contains Mark commands, and Parts cuts the printed output at each of them, so p[0], p[1]…
 * hold the output between marks. Assertions read shown text and status lines from those sections,
 * then the save written on quit. Num and Val convert between longs and the save's groups of three
 * digits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static MapTests;

/// <summary>
/// Buildings and map, each job from its button. States that take long to reach by play
/// (level 5, hearts, a working cat, PvP wins) are written into a first start's save before the run.
/// </summary>
public class MapTests
{
    internal const string Main = "Canvas/UI_MainGameView", Map = "Canvas/UI_MapView", Note = "Canvas/UI_CeleNotificationView";
    const string Office = "Canvas/UI_OfficeView", Cele = "Canvas/UI_CelebrationView", Shop = "Canvas/UI_BuffShopView";
    /// <summary>
    /// Panel has no trailing slash, so Panel + "GetBuff" names the sibling
    /// "Panel_CelebrationGetBuff" and Panel + "NeedPop" names "Panel_CelebrationNeedPop".
    /// </summary>
    internal const string Mark = "show --", W = "wait 1", Panel = Note + "/Panel_Celebration";   // 打印 "not found: --"，把输出分段

    // 第一次启动（同意用户协议，教程给钱：共 1.12M）的存档和 PlayerPrefs
    static readonly Lazy<string> First = new Lazy<string>(() =>
    {
        var run = new GameRun();
        // Only the agreement button is clicked. Because the value is Lazy, this game run happens
        // once per test process, on the first Prepared call. Its folder is only read afterwards,
        // and its 1,120,000 money is the baseline in sums such as 1120000 + gold.
        run.Play("click Canvas/UserAgreement_Panel(Clone)/YBtn");
        return run.DataDir;
    });

    /// <summary>
    /// Each call parses fresh copies of the first start's files, so one test's edits never reach
    /// another. The edited files are written into this run's own folder before Play, so the game
    /// loads them in place of making a new save.
    /// </summary>
    internal static GameRun Prepared(Action<JObject> edit, Action<JObject> prefs = null)
    {
        var run = new GameRun();
        JObject save = JObject.Parse(File.ReadAllText(Path.Combine(First.Value, "Data", "Save")));
        JObject pp = JObject.Parse(File.ReadAllText(Path.Combine(First.Value, "PlayerPrefs.json")));
        edit(save);
        prefs?.Invoke(pp);
        Directory.CreateDirectory(Path.Combine(run.DataDir, "Data"));
        File.WriteAllText(Path.Combine(run.DataDir, "Data", "Save"), save.ToString());
        File.WriteAllText(Path.Combine(run.DataDir, "PlayerPrefs.json"), pp.ToString());
        return run;
    }

    // 5 级（地图按钮出现），地图教程已走过
    internal static void AtMap(JObject save)
    {
        save["Level"] = 5;
        save["FirstGoInside"] = false;
    }

    // 格子 0 的猫（EmployeeDatas[data]）在建好的 1 号建筑工作
    internal static void WorksInBuildingOne(JObject save, int data)
    {
        // The cat comes from the EmployeeDatas list by index; 9 is the tenth entry. Level, maximum
        // and count are all set to 1, so building 0 is built and has one worker.
        save["Employees"]["0"]["EpyData"] = save["EmployeeDatas"][data];
        save["Employees"]["0"]["IsWorking"] = true;
        foreach (string k in new[] { "buildingLv", "EmployeeMaxCount", "EmployeeCount" })
            save["Buildings"]["0"][k] = 1;
    }

    /// <summary>
    /// Splits v into base-1000 groups, lowest first. For 15000000 the loop yields groups [0, 0, 15]
    /// and units 2. Because it is a do-while, 0 still gives [0] with units 0.
    /// </summary>
    internal static JObject Num(long v)
    {
        var numbers = new JArray();
        do { numbers.Add(v % 1000); v /= 1000; } while (v > 0);
        return new JObject { ["units"] = numbers.Count - 1, ["numbers"] = numbers };
    }

    /// <summary>
    /// Reverses Num by summing group × 1000^index and ignores "units". For [0, 0, 15] the result is
    /// 15 × 10^6.
    /// </summary>
    internal static long Val(JToken n) => n["numbers"].Select((x, i) => (long)x * (long)Math.Pow(1000, i)).Sum();

    // "11.366K" -> 11366
    static long Parse(string shown) => (long)Math.Round(double.Parse(shown.TrimEnd('K'), System.Globalization.CultureInfo.InvariantCulture) * (shown.EndsWith("K") ? 1000 : 1));

    /// <summary>
    /// With k marks there are k+1 sections, and p[k] holds everything printed after the k-th mark.
    /// </summary>
    internal static string[] Parts(string screen) => screen.Split("not found: --\n");
    /// <summary>
    /// Returns the first line for that exact path in the section, or null when none was printed.
    /// Assert.Null relies on this for elements that are not shown.
    /// </summary>
    internal static string V(string screen, string path) => GameRun.Shown(screen, path);
    internal static string C(string path) => "click " + path;
    internal static string S(string path) => "show " + path;
    /// <summary>
    /// Reads a table from the copied Resources folder and drops the header row.
    /// </summary>
    static IEnumerable<string> Table(string name) => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Datas", "Textual", name + ".csv")).Skip(1);
    /// <summary>
    /// Collects the first capture group of each match, in the order it was printed.
    /// </summary>
    static string[] All(string screen, string pattern) => Regex.Matches(screen, pattern).Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void OfficeLevelUpPaysRaisesTheBuildingAndRunsTheBuildTimerFromLevelThree()
    {
        // 价格 = (等级+1) × MaxEmployeeLevel × 1M：MaxEmployeeLevel 2 时 2M、4M、6M、8M
        var run = Prepared(s => { s["Money"] = Num(15000000); s["MaxEmployeeLevel"] = 2; });
        string b1 = Office + "/buildingItem_01", b2 = Office + "/buildingItem_02", up1 = C(Office + "/btn_BuildingLevelUP_01"), up2 = C(Office + "/btn_BuildingLevelUP_02");
        // Section p[1] is after the first level-up. Section p[2] is after levels 2 and 3, while
        // the build timer runs and up2 is tried. Section p[3] is after the ad and a second up2.
        string[] p = Parts(run.Play(S(Main), C(Main + "/btn_Office"), W, S(b1), Mark, up1, "wait 0.5", S(b1), S(Main), S(Map + "/GoldAllText"), Mark,
            up1, "wait 0.5", up1, "wait 0.5", S(Office + "/text_Time"), up2, Mark, C(Office + "/btn_Ad"), "wait 0.5", up2, "wait 0.5", S(b1), S(b2)));

        Assert.Null(V(p[0], Main + "/btn_Enter"));   // 地图要 5 级
        Assert.Equal("2M", V(p[0], b1 + "/Btn_Purchase/CanLevelUP/LevelUpGoldText"));
        // 升级：付钱、等级、金币上限；主界面和地图界面跟着变
        Assert.Equal("1", V(p[1], b1 + "/LevelText1"));
        // The next price is (1+1) × 2 × 1M = 4M.
        Assert.Equal("4M", V(p[1], b1 + "/Btn_Purchase/CanLevelUP/LevelUpGoldText"));
        Assert.Equal("0", V(p[1], Main + "/text_MoneyTexts_0"));
        // The map total is 15M − 2M = 13M.
        Assert.Equal("13M", V(p[1], Map + "/GoldAllText"));
        // 3 级起建造计时：升级按钮都停用；广告减 600 秒
        Assert.StartsWith("00:09:5", V(p[2], Office + "/text_Time"));
        Assert.Contains("not interactable: " + Office + "/btn_BuildingLevelUP_02", p[2]);
        // Building 1 has cost 2M + 4M + 6M. Level 4 would cost 4 × 2 × 1M = 8M, which is more than
        // is left, so the price sits under NeedMoneyLevelUP.
        Assert.Equal("8M", V(p[3], b1 + "/Btn_Purchase/NeedMoneyLevelUP/LevelUpGoldText"));
        Assert.Equal("1", V(p[3], b2 + "/LevelText1"));

        JObject save = run.Save;
        JToken house = save["Buildings"]["0"];
        Assert.Equal(3, (int)house["buildingLv"]);
        Assert.Equal(3, (int)house["EmployeeMaxCount"]);
        Assert.Equal(30, (int)house["maxGoldNum"]["numbers"][5]);   // 3 × 10^16
        // Traced: 15M − 2M − 4M − 6M for building 1, minus 2M for building 2's first level, leaves
        // 1M.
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
            WorksInBuildingOne(s, 9);
        });
        string earned = S(Main + "/text_MoneyTexts_0"), close = C(Note + "/btn_Close"), buff = "click " + Shop + "/layoutForBuff/#";
        string video = C(Map + "/btn_ConversionVideo"), message = S("Canvas/UI_MessageView");
        // Sections: p[0] runs to the shop list, including the two video submissions. p[1] covers
        // buff 4's notice and the earnings 1.5 s after buff 0. p[2] holds earnings 3 s later. p[3]
        // holds buff 3's refusal, and p[4] the settings view.
        string[] p = Parts(run.Play(S(Main), C(Main + "/btn_Enter"), W, S(Map), C(Map + "/btn_Video"), video, "wait 0.3", message,
            "type " + Map + "/VideoPanel/Panel/InputField me", video, "wait 0.3", message, video, C(Map + "/btn_CloseDouyin"), C(Map + "/btn_CloseVideo"),
            C(Map + "/btn_Shop"), W, S(Shop), Mark,
            buff + "4/#2", W, S(Note), S(Main + "/text_AdTime"), close, W, buff + "0/#2", "wait 1.5", earned, Mark, "wait 3", earned, Mark,
            close, W, buff + "3/#2", W, S(Note), Mark, C(Shop + "/btn_Back"), W, C(Map + "/btn_Staffonly"), C(Main + "/btn_Setting"), W, S("Canvas/UI_SettingView")));

        Assert.Equal("Map", V(p[0], Main + "/btn_Enter"));
        Assert.Equal("40", V(p[0], Map + "/heartAllText"));
        Assert.Equal("1.12M", V(p[0], Map + "/GoldAllText"));
        // 视频账号：空的不收，填了视频面板自己的输入框才收一次，停用的是视频的转换按钮
        Assert.Single(p[0].Split('\n'), l => l.EndsWith(": Submitted! The reward arrives in 3 hours"));
        Assert.Contains("not interactable: " + Map + "/btn_ConversionVideo", p[0]);
        Assert.DoesNotContain("not interactable: " + Map + "/btn_CloseDouyin", p[0]);
        // 商店：表里的 5 个 buff 和价格
        string[] table = Table("BuffData").Select(l => l.Split(',')[1].Split(';')[1]).ToArray();
        Assert.Equal(table, All(p[0], @"BuffItem\(Clone\)_1: (.*)"));
        Assert.Equal(new[] { "30", "10", "15", "20", "5" }, All(p[0], @"BuffItem\(Clone\)_2_1_0: (.*)"));
        // buff 4：通知，双倍速度计时
        Assert.Equal(table[4], V(p[1], Panel + "GetBuff/text_BUffDes_CelebrationGetBuff"));
        Assert.Equal("Double speed is active", V(p[1], Panel + "GetBuff/text_BUffDes_State"));
        Assert.StartsWith("00:04:5", V(p[1], Main + "/text_AdTime"));
        // buff 0 后每次 1024 + 102；双倍速度下 3 秒 6 次左右（平时 3 次）
        long gained = Parse(V(p[2], Main + "/text_MoneyTexts_0")) - Parse(V(p[1], Main + "/text_MoneyTexts_0"));
        Assert.Equal(0, gained % 1126);
        // Over 3 s at double speed, 5 to 7 payouts are accepted, against about 3 at normal speed.
        Assert.InRange(gained / 1126, 5, 7);
        // 心不够：通知，不扣心；设置界面列出买到的 buff
        Assert.Equal("Not enough hearts", V(p[3], Panel + "NeedPop/Text"));
        Assert.Equal(new[] { table[0], table[4] }, All(p[4], @"grid_Buff/text_Buff\(Clone\): (.*)"));

        JObject save = run.Save;
        // The shown prices are 30, 10, 15, 20 and 5 for buffs 0 to 4. So 40 − 5 (buff 4) − 30
        // (buff 0) leaves 5, too few for buff 3's 20.
        Assert.Equal(5, Val(save["Heart"]));
        Assert.Equal(new[] { true, false, false, false, true }, save["GetBuffList"].ToObject<bool[]>());
        // The prefs value is 1 because exactly one video account was accepted.
        Assert.Equal(1, (int)run.Prefs["video"]);
    }

    [Fact]
    public void CelebrationUnlocksStartsPaysAndCoolsDownToReady()
    {
        // 退出时双倍速度还剩 15 秒：接着倒计时，到时 buff 收起
        var run = Prepared(s => { AtMap(s); s["SpeedUpTotalTime"] = 15; s["GetBuffList"][4] = true; });
        string close = C(Note + "/btn_Close"), row = "click " + Cele + "/layoutForCelebration/#", pick = C(Map + "/btn_CelebrationSelection");
        // Sections: p[0] covers the list and the refused unlock of row 1. p[1] is the free unlock
        // of row 0, and p[2] the ad start and the map's countdown. p[3] is a second start attempt.
        // p[4] is the ad that ends the celebration, and p[5] is 10 s later.
        string[] p = Parts(run.Play(S(Main + "/text_AdTime"), C(Main + "/btn_Enter"), W, pick, W, S(Cele), row + "1/#8", W, S(Note), close, W, Mark,
            row + "0/#8", W, S(Note), close, W, Mark, row + "0/#7", W, S(Note), C(Panel + "Start/btn_AdStart_CelebrationStart"),
            "wait 1.5", S(Map), Mark, pick, W, row + "0/#7", W, S(Note), close, W, Mark,
            C(Cele + "/btn_WatchAdReduceTime"), "wait 2", S(Map), S(Note), Mark, "wait 10", S(Map)));

        // 表里的 4 个庆典；心不够解锁 2 号：通知；1 号免费解锁
        Assert.Equal(new[] { "Cat Party", "Fireworks Night", "Dried Fish Festival", "King Cat Gala" }, All(p[0], @"CelebrationItem\(Clone\)_1: (.*)"));
        // The first start leaves no hearts, so row 1's price of 10 is refused, while row 0 costs
        // 0.
        Assert.Equal(new[] { "0", "10", "30", "60" }, All(p[0], @"CelebrationItem\(Clone\)_8_0_0: (.*)"));
        Assert.Equal("Not enough hearts", V(p[0], Panel + "NeedPop/Text"));
        Assert.Equal("Cat Party", V(p[1], Panel + "UnLock/text_Name_CelebrationUnLock"));
        // 开始通知；看广告开始后地图倒计时；进行中不能再开始
        Assert.Equal("5 - 7", V(p[2], Panel + "Start/text_HeartText_CelebrationStart"));
        Assert.Equal("Cat Party", V(p[2], Map + "/celebrationStart/celebration_Name"));
        Assert.StartsWith("0:1:5", V(p[2], Map + "/celebrationStart/celebration_Time"));
        Assert.Equal("The celebration is not ready yet", V(p[3], Note + "/Panel_NotReady/Text"));
        // 广告减时间：结束，付心和金币（广告开始是双倍），冷却 10 秒后可以再开
        long hearts = long.Parse(V(p[4], Panel + "Reward/text_HeartText_CelebrationReward"));
        long gold = Parse(V(p[4], Panel + "Reward/text_GoldText_CelebrationReward"));
        Assert.InRange(hearts, 10, 15);
        Assert.InRange(gold, 2000, 3000);
        // Hearts start at 0, so the map total equals the reward.
        Assert.Equal(hearts.ToString(), V(p[4], Map + "/heartAllText"));
        Assert.StartsWith("0:0:", V(p[4], Map + "/celebration_Cooldown/celebration_ColdTime"));
        Assert.Null(V(p[4], Map + "/celebrationStart/celebration_Name"));
        Assert.Null(V(p[5], Map + "/celebration_Cooldown/celebration_ColdTime"));

        JObject save = run.Save;
        // This value is 4 after the celebration has paid; the tourist test reads 0 while Cat Party
        // is still running.
        Assert.Equal(4, (int)save["CurrentCelebrationType"]);
        Assert.Equal(new[] { true, false, false, false }, save["UnlockCelebrationList"].ToObject<bool[]>());
        // This is read from the first section, shown before any wait, when 15 s remain.
        Assert.StartsWith("00:00:", V(p[0], Main + "/text_AdTime"));
        Assert.False((bool)save["GetBuffList"][4]);
        Assert.Equal(hearts, Val(save["Heart"]));
        // Only the celebration's gold is added to the first start's money.
        Assert.Equal(1120000 + gold, Val(save["Money"]));
    }

    [Fact]
    public void PvpShowsRivalsFightsOnTheMapAndPaysRankRewardsOnce()
    {
        // 已赢 7 场：第 1 个段位奖励（要 >6）可领，第 2 个（要 >12）不行
        var run = Prepared(s => { }, pp => pp["rankNumber"] = 7);
        string pvp = "Canvas/UI_PvpRankView", reward = "click " + pvp + "/obj_Map/rankItemTransform/#", pk = S(Map + "/PKView");
        // The reward at index 1 needs more than 12 wins, so only index 0 pays; it is clicked
        // twice. The final click on the closed view prints the "inactive" line that ends p[0].
        var commands = new List<string> { C(Main + "/btn_Pvp"), W, S(pvp), C(pvp + "/btn_Map"), "wait 0.5",
            reward + "1/#0", reward + "0/#0", W, reward + "0/#0", pk, C(pvp + "/Btn_Close"), C(pvp), Mark, C(Main + "/btn_Pvp"), W };
        // 点第一个在线的对手（离线的不能点；PK 后排行界面关上）
        commands.AddRange(Enumerable.Range(0, 21).Select(i => C(pvp + "/PlayerPK_" + i)));
        // p[1] ends after the opponent clicks. p[2] covers the attack, the result images and the
        // wait. p[3] shows the PK view after it has closed.
        commands.AddRange(new[] { W, Mark, pk, C(Map + "/PKView/btn_Scratch"), "wait 4.5", C(Map + "/PKView/img_Victory"), C(Map + "/PKView/img_Defeat"), "wait 2.5", Mark, pk });
        string[] p = Parts(run.Play(commands.ToArray()));

        var names = Table("PvpNameData").Select(l => l.Split(',')[1]).ToList();
        for (int i = 0; i < 21; i++)
        {
            Assert.Contains(V(p[0], pvp + "/PlayerName_" + i), names);
            Assert.Contains(V(p[0], pvp + "/Online_" + i), new[] { "在线", "离线" });
        }
        Assert.InRange(int.Parse(V(p[0], pvp + "/DefeatNumber_0")), 370, 389);
        Assert.Matches(@"^47:\d+:\d+$", V(p[0], pvp + "/text_CountDown"));
        // 奖励只领一次：领过的按钮收起
        Assert.Contains("inactive: " + pvp + "/obj_Map/rankItemTransform/#0/#0", p[0]);
        // The last non-empty line of p[0] comes from clicking the view after Btn_Close.
        Assert.Contains("inactive: " + pvp, p[0].Split('\n').Last(l => l.Length > 0));
        // PK：地图的 PK 界面打开，攻击看广告，3 秒后分出胜负（赢了是胜利图，输了是失败图），再 3 秒关上
        Assert.DoesNotContain("inactive: " + Map + "/PKView\n", p[2]);
        Assert.Contains("ad shown: reward", p[2]);
        // A win raises the saved win count from 7 to 8, so the outcome is read back from
        // PlayerPrefs.
        bool won = (int)run.Prefs["rankNumber"] == 8;
        // The winning image is shown but has no click handler, and the other one is hidden.
        Assert.Contains((won ? "not clickable: " : "inactive: ") + Map + "/PKView/img_Victory", p[2]);
        Assert.Contains((won ? "inactive: " : "not clickable: ") + Map + "/PKView/img_Defeat", p[2]);
        Assert.Contains("inactive: " + Map + "/PKView", p[3]);

        JObject save = run.Save;
        Assert.Equal(new[] { true, false }, save["GetPvpRankRewardList"].Take(2).Select(x => (bool)x));
        // Money grows by a single 66666 although reward 0 was clicked twice.
        Assert.Equal(1120000 + 66666, Val(save["Money"]));
        Assert.InRange((int)run.Prefs["rankNumber"], 7, 8);   // 胜了才加一
    }

    [Fact]
    public void LeaderboardMakesFortyRivalsOnceAndRemembersABuyOut()
    {
        var run = Prepared(s => { });
        // 排行榜里排第一的对手
        string top = "Canvas/UI_TopTenView/#0/ScrollView/Viewport/GeneratePos/#0";
        // "send" calls Challenge on the top row, because its button is not interactable. Clicking
        // the view after closing it prints the "inactive" line checked at the end.
        string first = run.Play(C(Main + "/btn_TopTen"), W, S("Canvas/UI_TopTenView"), C(top + "/Btn_Challenge"), "send " + top + " Challenge", W,
            C("Canvas/UI_TopTenView/btn_Close"), C("Canvas/UI_TopTenView"));
        // PlayerPrefs are read between the two starts, so the second start is checked against the
        // rivals made by the first.
        JObject prefs = run.Prefs;
        string second = run.Play(C(Main + "/btn_TopTen"), W, S("Canvas/UI_TopTenView"));

        // ToDictionary throws on a repeated key, so this also requires the 40 stored names to be
        // distinct.
        var rivals = Enumerable.Range(0, 40).ToDictionary(i => (string)prefs["Random_Name_" + i], i => (int)prefs["Random_Gold_" + i]);
        var lists = new List<string>();
        foreach (string screen in new[] { first, second })
        {
            // 40 个对手加上"我"（1000 分），按分数从高到低；第二次启动是同样的对手
            var names = All(screen, @"GeneratePos/Item\(Clone\)/text_Name: (.*)").ToList();
            var points = All(screen, @"GeneratePos/Item\(Clone\)/text_integral: (.*)").Select(int.Parse).ToList();
            Assert.Equal(41, names.Count);
            Assert.Equal(points.OrderByDescending(x => x), points);
            // Every row except "我" must show the points stored for that rival's name.
            Assert.All(names, n => Assert.True(n == "我" || rivals[n] == points[names.IndexOf(n)]));
            // The rank label is the player's 1-based position in the sorted list.
            Assert.Equal("排名:" + (names.IndexOf("我") + 1), All(screen, @"PlayerInformtion/Rank: (.*)").Single());
            lists.Add(string.Join("|", names));
        }
        Assert.Equal(lists[0], lists[1]);
        // 挑战按钮只在对手分数低于 MaxEmployeeLevel 时可点（从不会），所以直接调 Challenge：收购记在对手名下，下次启动还在
        Assert.Contains("not interactable: " + top + "/Btn_Challenge", first);
        // The buy-out is stored under the name of the highest-scoring rival.
        Assert.Equal("已收购", (string)prefs[rivals.OrderByDescending(x => x.Value).First().Key]);
        // On the second start exactly one challenge caption is printed, and it is the bought-out
        // one.
        Assert.Equal(new[] { "已收购" }, All(second, @"Btn_Challenge/Text: (.*)"));
        Assert.Contains("inactive: Canvas/UI_TopTenView\n", first);
    }
}

/// <summary>The PvP rank map's portraits, called directly: the sprite path is not on the screen.</summary>
[Collection("Rules")]
public class MapRuleTests
{
    [Fact]
    public void RankPortraitPathFollowsTheSavedLevel()
    {
        var go = new UnityEngine.GameObject("PvpRank");
        // The object is inactive while the view is added and its fields are set, so Unity runs
        // none of the component's Awake or OnEnable with empty lists. They run only at
        // SetActive(true).
        go.SetActive(false);
        var view = go.AddComponent<UIPvpRankView>();
        view.ViewName = "PvpRankTest";
        // Both lists hold 25 null entries, which Map fills by index.
        view.Crown = new List<UnityEngine.UI.Image>(new UnityEngine.UI.Image[25]);
        view.Rank_Image = new List<UnityEngine.UI.Image>(new UnityEngine.UI.Image[25]);
        go.SetActive(true);
        // The two singletons are collected so finally can deactivate and destroy them with go,
        // leaving no scene roots for later Rules tests.
        UnityEngine.GameObject[] singletons = { UIManager.Instance.gameObject, GameManager.Instance.gameObject };
        try
        {
            // 领奖时存下的最高等级：两位数等级在前 10 格，一位数等级在后面的格
            GameManager.Instance.pkNumber = 200;
            // The saved levels 12 and 5 become sprites "full12" and "full05"; one-digit levels get
            // a leading zero.
            UnityEngine.PlayerPrefs.SetInt("img3", 12);
            UnityEngine.PlayerPrefs.SetInt("img10", 5);
            view.Map(3);
            view.Map(10);
            Assert.Equal("full12", view.Rank_Image[3].sprite.name);
            Assert.Equal("full05", view.Rank_Image[10].sprite.name);
        }
        finally
        {
            // Both prefs are reset so these values do not reach another test that uses
            // PlayerPrefs.
            UnityEngine.PlayerPrefs.SetInt("img3", 0);
            UnityEngine.PlayerPrefs.SetInt("img10", 0);
            foreach (UnityEngine.GameObject g in singletons.Append(go))
            {
                g.SetActive(false);
                UnityEngine.Object.Destroy(g);
            }
            // Destroy takes effect at the end of a frame, so one frame is run to finish it.
            UnityEngine.EngineLoop.RunFrame();
        }
    }
}

/// <summary>The tourist needs 120 s of play, so it runs in its own class, beside the others.</summary>
public class MapTouristTests
{
    [Fact]
    public void ResumedCelebrationPaysNewOneBringsPeopleAndTheTouristComesAfterTwoMinutes()
    {
        const string Tourist = "Canvas/UI_TouristView";
        // 1 号庆典进行了 90 秒时退出的存档：接着倒计时
        var run = Prepared(s =>
        {
            AtMap(s);
            s["CurrentCelebrationType"] = 0;
            // The celebration started 90 s before the run, and the game resumes counting from that
            // time.
            s["CelebrationStartTime"] = DateTime.Now.AddSeconds(-90);
            s["CelebrationGoldReward"] = Num(1000);
            s["CelebrationHeartReward"] = Num(6);
            s["UnlockCelebrationList"][0] = true;
        });
        string receive = "Canvas/UI_NotificationView/Panel_TouristReceive";
        // p[0] is the map on entry. p[1] is 25 s later, when the celebration has paid. p[2] covers
        // the new celebration and its walkers. p[3] covers the tourist, its two payouts and the ad
        // notice.
        string[] p = Parts(run.Play(C(Main + "/btn_Enter"), W, S(Map), Mark, "wait 25", S(Map), S(Note), Mark,
            "wait 11", C(Map + "/btn_CelebrationSelection"), W, C("Canvas/UI_CelebrationView/layoutForCelebration/#0/#7"), "wait 1",
            C(Panel + "Start/btn_Start_CelebrationStart"), "wait 4", C(Map + "/Create_Point/#6"), C(Map + "/Create_Point/#7"),
            S(Tourist), Mark, "wait 80", S(Tourist), C(Tourist + "/go_Tourist"), W, S(receive),
            C(receive + "/btn_Receive_TouristReceive"), W, C(Tourist + "/go_Tourist"), W, C(receive + "/btn_Ad_TouristReceive"), W,
            S("Canvas/UI_NotificationView/Panel_WatchAdReceive")));

        Assert.Equal("Cat Party", V(p[0], Map + "/celebrationStart/celebration_Name"));
        Assert.StartsWith("0:0:", V(p[0], Map + "/celebrationStart/celebration_Time"));
        // 到时：付心和金币，奖励通知，冷却
        Assert.Equal("6", V(p[1], Map + "/heartAllText"));
        Assert.Equal("6", V(p[1], Panel + "Reward/text_HeartText_CelebrationReward"));
        Assert.NotNull(V(p[1], Map + "/celebration_Cooldown/celebration_ColdTime"));
        // 冷却后开新的 1 号庆典：7 个游客走上地图；游客界面还没来
        Assert.Contains("not clickable: " + Map + "/Create_Point/#6", p[2]);
        // Walkers exist at Create_Point #0 to #6 and none at #7, which makes seven.
        Assert.Contains("not found: " + Map + "/Create_Point/#7", p[2]);
        Assert.Contains("not found: " + Tourist, p[2]);
        // 两分钟后游客来了；点它是游客奖励通知，领取付显示的 Reward × 3555；再点游客看广告付 Reward × 88875，通知也是它
        Assert.DoesNotContain(": " + Tourist, p[3]);
        // 14.22K is 4 × 3555 = 14,220, and 355.5K is 4 × 88875 = 355,500, so the shown Reward is
        // 4.
        Assert.Equal("14.22K", V(p[3], receive + "/text_GoldText_TouristReceive"));
        Assert.Equal("355.5K", V(p[3], "Canvas/UI_NotificationView/Panel_WatchAdReceive/text_GoldText_WatchAdReceive"));

        JObject save = run.Save;
        Assert.Equal(6, Val(save["Heart"]));
        // Money is the baseline, plus the celebration's 1000, plus both tourist payouts.
        Assert.Equal(1120000 + 1000 + 4 * 3555 + 4 * 88875, Val(save["Money"]));
        Assert.Equal(0, (int)save["CurrentCelebrationType"]);
    }
}
