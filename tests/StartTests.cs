/*
 * Plays a fresh install and a later launch through GameRun and checks the printed screen, the save
 * JSON and the prefs. The first test builds one long command list through the agreement panel and
 * every tutorial step, then splits the output at the panel's last Btn1 line to separate the first
 * tab from the second. LeftHoursAgo rewrites LeftTime on disk so the next Play on the same run
 * counts off-line time. The language is chosen per GameRun through Lang.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The game's start as a player meets it: first start (agreement, tutorial), later start (off-line
/// coins), and the language picked from LANG.
/// </summary>
public class StartTests
{
    const string Main = "Canvas/UI_MainGameView";
    const string Panel = "Canvas/UserAgreement_Panel(Clone)";
    const string OffLine = "Canvas/UI_NotificationView/Panel_OffLineReceive";
    /// <summary>
    /// Ends in '#', so appending an index gives a child path such as GridContent/#0.
    /// </summary>
    const string Grid = Main + "/GridContent/#";

    [Fact]
    public void FirstStartShowsAgreementAndTutorial()
    {
        var run = new GameRun();
        // Btn2 switches the agreement to its second tab before YBtn accepts; a show of the panel
        // follows each click.
        var commands = new List<string> { "show", "click " + Panel + "/Btn2", "show " + Panel, "click " + Panel + "/YBtn", "show " + Panel };
        for (int i = 0; i < 10; i++)
        {
            commands.Add("click " + Main + "/LeadSteps_0/Panel/Hire/Button");
        }
        commands.AddRange(new[] { "show " + Main + "/LeadSteps_1", "click " + Main + "/LeadSteps_1/Panel/Next/Button", "show " + Main + "/LeadSteps_2",
            "click " + Main + "/LeadSteps_2/Panel/Button", "wait 1", "drag " + Grid + "0 " + Grid + "1", "wait 0.5" });
        // CatTests supplies shared command sequences; its full gift-box sequence is used here, and
        // only its first four commands later.
        commands.AddRange(CatTests.OpenGiftBox);
        commands.AddRange(new[] { "drag " + Grid + "1 " + Main + "/Btn_Building_01", "wait 0.5",
            "show " + Main + "/LeadSteps_4", "click " + Main + "/LeadSteps_4/LeadSteps_4_0/LeadSteps_4_0_3", "show " + Main + "/LeadSteps_5",
            "click " + Main + "/LeadSteps_5/LeadSteps_5_0/LeadSteps_5_0_3", "wait 0.5", "click " + Main + "/LeadSteps_6/LeadSteps_6_0/LeadSteps_6_0_2/LeadSteps_6_0_2_0",
            "wait 0.5", "click " + Main + "/LeadSteps_7/LeadSteps_7_0/LeadSteps_7_0_2", "wait 0.5", "click " + Grid + "1", "wait 0.5", "show " + Main + "/LeadSteps_8" });
        // 第九步：雇一只猫，1级+1级，再2级+2级合成新猫
        commands.AddRange(CatTests.Hire(5));
        // Cell 2 dropped on cell 0, then cell 0 on cell 1, are the two merges of step nine.
        commands.AddRange(new[] { "wait 0.5", "drag " + Grid + "2 " + Grid + "0", "wait 0.5", "show " + Main + "/LeadSteps_9", "drag " + Grid + "0 " + Grid + "1", "wait 0.5" });
        commands.AddRange(CatTests.OpenGiftBox.Take(4));                   // 新猫的通知留着
        commands.AddRange(new[] { "show " + Main + "/LeadSteps_9", "click " + Main + "/LeadSteps_10/LeadSteps_10_1", "wait 0.5",
            "click " + Main + "/LeadSteps_11/LeadSteps_11_0", "wait 0.5", "click " + Main + "/LeadSteps_12/LeadSteps_12_0/LeadSteps_12_0_1", "wait 0.5" });
        // Ends the run with a show of all 25 step objects; their responses are the last 25 output
        // lines checked below.
        commands.AddRange(Enumerable.Range(0, 25).Select(i => "show " + Main + "/LeadSteps_" + i));
        string screen = run.Play(commands.ToArray());
        // The last Btn1 line comes from the show after Btn2, since the panel is inactive after
        // YBtn. Everything before it belongs to the initial show.
        string tab = screen.Substring(screen.LastIndexOf(Panel + "/Btn1"));
        string first = screen.Substring(0, screen.Length - tab.Length);

        // 主界面：20000 + 教程给的 1100000；用户协议第一页和教程第一步
        Assert.Equal("1.12M", GameRun.Shown(first, Main + "/text_MoneyText_All"));
        Assert.Equal("Hire", GameRun.Shown(first, Main + "/btn_Hire"));
        Assert.StartsWith("Welcome", GameRun.Shown(first, Panel + "/Content/Text1"));
        Assert.Null(GameRun.Shown(first, Panel + "/Content/Text2"));
        Assert.StartsWith("Tap Hire", GameRun.Shown(first, Main + "/LeadSteps_0/Panel/Tip"));
        // 第二个页签只显示它的文字；同意后面板关上
        Assert.StartsWith("Your progress", GameRun.Shown(tab, Panel + "/Content/Text2"));
        Assert.Null(GameRun.Shown(tab, Panel + "/Content/Text1"));
        Assert.Contains("inactive: " + Panel, screen);
        // 教程：点满十次雇佣到第二步，"下一步"到第三步
        Assert.Equal("Next", GameRun.Shown(screen, Main + "/LeadSteps_1/Panel/Next/Button"));
        Assert.Equal("Build", GameRun.Shown(screen, Main + "/LeadSteps_2/Panel/Button"));
        // 第三步合成两只1级猫再派去工作；第四步只有一个没有文字的按钮，点它到第五步
        Assert.Equal("[button]", GameRun.Shown(screen, Main + "/LeadSteps_4/LeadSteps_4_0/LeadSteps_4_0_3"));
        Assert.Equal("[button]", GameRun.Shown(screen, Main + "/LeadSteps_5/LeadSteps_5_0/LeadSteps_5_0_3"));
        // 点回工作的猫结束第八步；第九步留到新猫的通知出来（之前的 show 什么都不印）；最后没有引导留下
        Assert.Contains("inactive: " + Main + "/LeadSteps_8", screen);
        // Carriage returns are trimmed so exact line comparisons hold for both "\n" and "\r\n"
        // output.
        string[] lines = screen.TrimEnd().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        Assert.Equal(2, lines.Count(l => l == "inactive: " + Main + "/LeadSteps_9"));
        // lines[^25..] takes the final 25 lines, printed by the closing show loop.
        Assert.Equal(Enumerable.Range(0, 25).Select(i => "inactive: " + Main + "/LeadSteps_" + i), lines[^25..]);

        JObject save = run.Save;
        Assert.True((bool)save["IsOne"]);
        Assert.False((bool)save["FirstGame"]);
        Assert.Equal(1, (int)save["Language"]);
        Assert.Equal(1, (int)save["Buildings"]["0"]["buildingLv"]);
        // 第三步的合成升到2级（第三格）；第九步两次合成共 20 + 30 经验，得到3级猫
        Assert.Equal(new[] { 2, 50, 3 }, new[] { (int)save["Level"], (int)save["Exp"], (int)save["MaxEmployeeLevel"] });
        Assert.Equal(3, (int)save["Employees"]["1"]["EpyData"]["Level"]);
        // Compared to three decimal places.
        Assert.Equal(0.05, (double)run.Prefs["level"], 3);
        // 只有已知的一处：全新安装时 DataManager.Awake 在存档写出之前读 SaveData
        Assert.All(Regex.Matches(run.Log, @"Exception: .*\n\s+at (\S+)"), m => Assert.Equal("DataManager.Awake()", m.Groups[1].Value));
    }

    /// <summary>
    /// One empty run creates the save. Two more runs follow after LeftTime is set ten hours back:
    /// the first claims plainly, the second with the ad.
    /// </summary>
    [Fact]
    public void LaterStartPaysTheOffLineCoins()
    {
        var run = new GameRun();
        // Writes the save that LeftHoursAgo then edits.
        run.Play();

        // 离开十小时：按封顶的 8 小时 × 3600 × MaxEmployeeLevel(1) × 2 = 57600
        LeftHoursAgo(run, 10);
        string screen = run.Play("show", "click " + OffLine + "/btn_Receive_OffLineReceive", "wait 1", "show " + Main + "/text_MoneyText_All");
        Assert.Equal("Off-line earnings", GameRun.Shown(screen, OffLine));
        Assert.Equal("57.6K", GameRun.Shown(screen, OffLine + "/text_GoldText_OffLineReceive"));
        Assert.Null(GameRun.Shown(screen, Panel + "/YBtn"));
        Assert.Null(GameRun.Shown(screen, Main + "/LeadSteps_0/Panel/Tip"));
        Assert.Equal("1.177M", GameRun.Shown(screen.Substring(screen.LastIndexOf(Main + "/text_MoneyText_All")), Main + "/text_MoneyText_All"));
        // Money is stored as three-digit groups, lowest first: [600, 177, 1] is 1,177,600, which
        // is 1,120,000 plus 57,600.
        Assert.Equal(new[] { 600, 177, 1 }, run.Save["Money"]["numbers"].ToObject<int[]>());

        // 看广告领五倍：再加 288000，通知也是它
        LeftHoursAgo(run, 10);
        screen = run.Play("click " + OffLine + "/btn_Ad_OffLineReceive", "wait 1", "show Canvas/UI_NotificationView/Panel_WatchAdReceive");
        Assert.Equal("288K", GameRun.Shown(screen, "Canvas/UI_NotificationView/Panel_WatchAdReceive/text_GoldText_WatchAdReceive"));
        // [600, 465, 1] is 1,465,600, which is 1,177,600 plus 288,000 (5 × 57,600).
        Assert.Equal(new[] { 600, 465, 1 }, run.Save["Money"]["numbers"].ToObject<int[]>());
        // The run rewrote LeftTime, so it now lies within a minute of now.
        Assert.True(DateTime.Now - (DateTime)run.Save["LeftTime"] < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void LanguageComesFromLang()
    {
        // Lang sets the locale the game reads; zh_CN maps to Language 0.
        var run = new GameRun { Lang = "zh_CN.UTF-8" };
        string screen = run.Play("show");
        Assert.Equal(0, (int)run.Save["Language"]);
        Assert.Equal("雇佣", GameRun.Shown(screen, Main + "/btn_Hire"));
        Assert.Equal("未建造", GameRun.Shown(screen, Main + "/text_MoneyTexts_0"));
        Assert.Equal("同意", GameRun.Shown(screen, Panel + "/YBtn"));
        Assert.StartsWith("点击雇佣", GameRun.Shown(screen, Main + "/LeadSteps_0/Panel/Tip"));

        // 德语：数字格式不跟着变
        run = new GameRun { Lang = "de_DE.UTF-8" };
        screen = run.Play("show " + Main);
        // de_DE maps to Language 5, yet the money still prints with a dot.
        Assert.Equal(5, (int)run.Save["Language"]);
        Assert.Equal("Einstellen", GameRun.Shown(screen, Main + "/btn_Hire"));
        Assert.Equal("1.12M", GameRun.Shown(screen, Main + "/text_MoneyText_All"));
    }

    /// <summary>
    /// Sets LeftTime to local now minus the given hours and writes the save back for the next Play.
    /// </summary>
    static void LeftHoursAgo(GameRun run, int hours)
    {
        JObject save = run.Save;
        save["LeftTime"] = DateTime.Now.AddHours(-hours);
        File.WriteAllText(Path.Combine(run.DataDir, "Data", "Save"), save.ToString());
    }
}
