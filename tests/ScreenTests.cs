/*
 * Drives the game through GameRun with scripted commands and checks the printed screen, the save
 * JSON and the stored preferences. Play expands a compact '|'-separated script into GameRun
 * commands and splits the single output at each "@k" marker, so element k of the result holds
 * everything printed after step k. Open and Text then read one such slice. Earlier rewrites
 * timestamps in the save on disk, so a second Play on the same GameRun starts as if time had
 * passed. ScreenRuleTests instead builds single components, steps frames with EngineLoop and
 * clears the static instances it set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The side screens, played from a fresh start: achievements, tasks, settings, profile, shop,
/// other apps, daily coins and the main screen's extras.
/// </summary>
public class ScreenTests
{
    /// <summary>
    /// Prefix of every main-view path; Play, Open and Text expand "~/" to it, so "~/btn_Hire"
    /// becomes Canvas/UI_MainGameView/btn_Hire.
    /// </summary>
    const string M = "Canvas/UI_MainGameView/";
    const string Money = M + "text_MoneyText_All";

    // Commands separated by '|', a bare path is a click; "~/" is the main view, "^" the other views;
    // "@k" marks step k (its click prints "not found: @k"); "hire N" taps Hire N times;
    // "cycle" hires two cats, merges them and sells the merged cat.
    // A fresh start confirms the user agreement first.
    static string[] Play(GameRun run, string script)
    {
        // A fresh start is detected by the missing Data/Save file. Once a Play has written that
        // file, later Plays on the same run skip the agreement click.
        var lines = new List<string>();
        if (!File.Exists(Path.Combine(run.DataDir, "Data", "Save")))
            lines.Add("click Canvas/UserAgreement_Panel(Clone)/YBtn");
        // The shorthand is expanded before splitting, so '^' anywhere in a step becomes
        // "Canvas/UI_", including inside show or type arguments; "show ^TaskView" turns into "show
        // Canvas/UI_TaskView".
        foreach (string line in script.Replace("~/", M).Replace("^", "Canvas/UI_").Split('|'))
        {
            // The count is parsed after the five-character prefix "hire ", so "hire 8" gives eight
            // Hire clicks and then one half-second wait. A bare "@k" falls through to the last
            // branch and becomes "click @k"; the game cannot find that object, which prints the
            // marker that Play splits on.
            if (line.StartsWith("hire "))
                lines.AddRange(Enumerable.Repeat("click " + M + "btn_Hire", int.Parse(line.Substring(5))).Append("wait 0.5"));
            else if (line == "cycle")
                lines.AddRange(Enumerable.Repeat("click " + M + "btn_Hire", 10).Concat(new[] { "wait 0.5", "drag GridContent/#0 GridContent/#1", "wait 0.5", "drag GridContent/#1 " + M + "Button", "wait 0.3" }));
            else
                lines.Add(Regex.IsMatch(line, "^(type|drag|send|show|wait) ") ? line : "click " + line);
        }
        // Element 0 is the output before the first marker, and element k starts right after "@k".
        // Markers must therefore be numbered 1, 2, 3… in script order for s[k] to line up with
        // step k.
        return run.Play(lines.ToArray()).Split("not found: @");
    }

    // a probe "click PATH" on an object without a button says whether it is shown
    static bool Open(string step, string path)
    {
        // Takes the same "~/" and "^" shorthand as scripts, so callers pass script paths
        // unchanged.
        path = path.Replace("~/", M).Replace("^", "Canvas/UI_");
        // A path that printed neither message was never probed in this slice, so the assertion
        // fails instead of reading the path as hidden. Only "not clickable" counts as shown.
        Assert.True(step.Contains("not clickable: " + path) || step.Contains("inactive: " + path), path + " not probed");
        return step.Contains("not clickable: " + path);
    }

    /// <summary>
    /// Expands the shorthand and returns what GameRun.Shown reports for that path within one step's
    /// slice of output.
    /// </summary>
    static string Text(string step, string path)
    {
        return GameRun.Shown(step, path.Replace("~/", M).Replace("^", "Canvas/UI_"));
    }

    // moves the saved times back by the given hours
    static void Earlier(GameRun run, params (string key, double hours)[] times)
    {
        // Loads the current save through run.Save, shifts each named timestamp and writes the
        // whole object back to Data/Save for the next Play to load. For example, ("RankStartTime",
        // 25) moves that time 25 hours into the past.
        JObject save = run.Save;
        foreach (var t in times)
            save[t.key] = save[t.key].Value<DateTime>().AddHours(-t.hours);
        File.WriteAllText(Path.Combine(run.DataDir, "Data", "Save"), save.ToString());
    }

    /// <summary>
    /// One long script on a fresh start: hire, check task progress, merge and sell cats with cycle
    /// until achievements are reached, then claim achievement and task rewards with and without the
    /// ad option, checking money and red dots after each claim.
    /// </summary>
    [Fact]
    public void AchievementsAndTasksPayOnceAndTheRedDotFollowsThem()
    {
        var run = new GameRun();
        // s[0] covers the task view after two hires, and s[1] the state after the merges and four
        // cycles. s[2] to s[4] each follow one round of reward claims.
        string[] s = Play(run, "hire 2|~/btn_Task|wait 0.5|show ^TaskView|^TaskView/btn_Back|wait 1|hire 8|"
            + "drag GridContent/#0 GridContent/#1|wait 0.5|drag GridContent/#1 ~/Button|wait 0.3|cycle|cycle|cycle|cycle|"
            + "@1|~/go_SettingMessage|~/btn_Setting|wait 0.5|^SettingView/Task_Message|^SettingView/btn_Back|wait 1|"
            + "~/btn_Achievement|wait 0.5|show ^AchievementView|layoutForAchievement/#0/#5|RewardPanel/btn_Reward|wait 0.3|"
            + "@2|show " + Money + "|RewardPanel/btn_Reward|layoutForAchievement/#1/#5|RewardPanel/btn_AdReward|wait 0.3|"
            + "@3|show " + Money + "|^AchievementView/btn_Back|wait 1|~/btn_Task|wait 0.5|"
            + "layoutForTask/#0/#2|layoutForTask/#2/#5|wait 0.3|layoutForTask/#0/#2|layoutForTask/#2/#5|wait 0.3|"
            + "@4|show " + Money + "|~/go_SettingMessage");

        // 雇佣两次后的任务进度和倒计时
        Assert.Contains("TaskItem(Clone)_3_2: 2/20", s[0]);
        // The task countdown starts near eight hours and a few seconds have already passed, so
        // only the leading "7:59:5" is fixed.
        Assert.StartsWith("7:59:5", Text(s[0], "^TaskView/timeText"));
        // 有可领的：两处红点亮
        Assert.True(Open(s[1], "~/go_SettingMessage"));
        Assert.True(Open(s[1], "^SettingView/Task_Message"));
        // 16行：达成两项，其余问号
        string[] names = s[1].Split('\n').Where(l => l.Contains("/AchievementItem(Clone)_1: ")).Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray();
        Assert.Equal(new[] { "Foodie", "Free Spirit" }.Concat(Enumerable.Repeat("???", 14)), names);
        // 1000 × 等级2，面板关上
        Assert.Equal("1.122M", Text(s[2], Money));
        // 广告：2000 × 2 × 5
        Assert.Equal("1.142M", Text(s[3], Money));
        // 任务 500 × 2，广告 1000 × 2 × 5，各一次；红点灭
        Assert.Equal("1.153M", Text(s[4], Money));
        // Read from s[4], after the last claims; the same dot was shown in s[1], before any claim.
        Assert.False(Open(s[4], "~/go_SettingMessage"));
        // 震动默认关
        Assert.DoesNotContain("Vibrate", string.Join("", s));
    }

    [Fact]
    public void SettingsShopAndOtherAppsFromTheirButtons()
    {
        var run = new GameRun();
        // Each "@k" sits right after the action it checks and before the probe click, so s[k]
        // opens with the probe's response. btn_Sound is clicked three times, with SoundMute probed
        // after the first and second clicks.
        string[] s = Play(run, "~/btn_Setting|wait 0.5|btn_Sound|@1|SoundMute|btn_Sound|@2|SoundMute|btn_Sound|"
            + "btn_Help|@3|helpPanel|btn_CloseHelp|@4|helpPanel|btn_Privacy|btn_Deal|^SettingView/btn_GoWeiBo|btn_Shake|"
            + "^SettingView/btn_Archives|wait 0.5|type appPanel/InputField 123|^OtherAppView/btn_Conversion|@5|hint|"
            + "type appPanel/InputField 666|^OtherAppView/btn_Conversion|@6|hint|hint/btn_Close|^OtherAppView/btn_Conversion|@7|hint|"
            + "btn_Weibo|btn_Tieba|btn_Weixin|^OtherAppView/btn_Back|wait 1|^SettingView/btn_Back|wait 1|"
            + "@8|^OtherAppView|^SettingView|~/btn_Share|wait 0.5|type appPanel/InputField 666|"
            + "^OtherAppView/btn_Conversion|^OtherAppView/btn_Back|wait 1|show " + Money + "|hire 10|"
            + "@9|drag GridContent/#0 GridContent/#1|wait 0.5|@10|~/btn_TopUp|wait 1.5|show ^TopUpView|^TopUpView/btn_TopUp|wait 0.3|"
            + "^TopUpPanelView|btn_Close_GiftPackageView|@11|^TopUpPanelView|"
            + "^TopUpView/btn_Roulette|wait 0.3|^RouletteView|^TopUpView/btn_Back|^TopUpView");

        // 声音关、开、关；帮助开关；链接
        Assert.True(Open(s[1], "SoundMute"));
        Assert.False(Open(s[2], "SoundMute"));
        // Read from the save after the whole run, so it reflects the third sound toggle, which
        // leaves mute on.
        Assert.True(run.Save["MuteBgm"].Value<bool>());
        Assert.True(Open(s[3], "helpPanel"));
        Assert.False(Open(s[4], "helpPanel"));
        // The link buttons are clicked before @4, so their OpenURL lines land in s[4] together
        // with the help panel probe.
        Assert.Contains("OpenURL https://privacy.example/", s[4]);
        Assert.Contains("OpenURL https://docs.example/terms", s[4]);
        Assert.Contains("OpenURL https://social.example/studio-team", s[4]);
        // 其他应用：别的码不给，666给一次并提示
        Assert.False(Open(s[5], "hint"));
        Assert.True(Open(s[6], "hint"));
        Assert.False(Open(s[7], "hint"));
        // The three share buttons are clicked after @7, so that link is looked for in s[7].
        Assert.Contains("OpenURL https://forum.example/studio", s[7]);
        // 666 is entered twice on the settings route and once more through btn_Share, yet the
        // counter stays 1.
        Assert.Equal(1, run.Prefs["conversion"].Value<int>());
        Assert.False(Open(s[8], "^OtherAppView"));
        Assert.False(Open(s[8], "^SettingView"));
        // The fresh start holds 1.12M, so the total lies 1M above it. A second payment from any
        // later 666 entry would push it higher.
        Assert.Equal("2.12M", Text(s[8], Money));
        // 震动开：合成新等级时震动
        Assert.Contains("Vibrate", s[9]);
        // 商店
        Assert.Equal("0", Text(s[10], "^TopUpView/TopUpHeartAllText"));
        // The shop timer starts at 72 hours; a few seconds have passed, so only "71:59:" is fixed.
        Assert.StartsWith("71:59:", Text(s[10], "^TopUpView/timeLab"));
        Assert.True(Open(s[10], "^TopUpPanelView"));
        // btn_Close_GiftPackageView hides the top-up panel; the roulette button then opens
        // RouletteView, and TopUpView's own back button hides TopUpView.
        Assert.False(Open(s[11], "^TopUpPanelView"));
        Assert.True(Open(s[11], "^RouletteView"));
        Assert.False(Open(s[11], "^TopUpView"));
    }

    /// <summary>
    /// Sets a name and picks a photo, claims today's daily coins, then ages LastGetDairyTime by a
    /// week and plays again, checking that the coins can be claimed anew while the profile
    /// survives.
    /// </summary>
    [Fact]
    public void ProfileIsKeptAndDailyCoinsComeOncePerDay()
    {
        var run = new GameRun();
        // DayOfWeek as a number (Sunday 0 to Saturday 6) selects which go_DailyGots_ object
        // belongs to today.
        string today = ((int)DateTime.Now.DayOfWeek).ToString();
        // slideContent/#3 is the fourth child counted from zero, and the save later records it as
        // photo 4.
        string[] s = Play(run, "hire 5|~/btn_Profile|wait 1.2|show ^ProfileView|type ^ProfileView/playerName Tom|"
            + "^ProfileView/btm_ChangePhoto|wait 0.2|slideContent/#3|@1|^ProfileView/photoView|^ProfileView/btn_Close|"
            + "~/btn_DailyReward|wait 0.3|show ^DailyView|^DailyView/btn_Get|wait 0.3|"
            + "@2|go_DailyGots_" + today + "|^DailyView/btn_Get|^DailyView/btn_Close|go_DailyMessage|"
            + "~/btn_Profile|wait 1.2|show ^ProfileView/totalIncome");

        // 资料：总金币、每秒金币；选了头像
        Assert.Equal("1.12M", Text(s[0], "^ProfileView/totalIncome"));
        Assert.Equal("2", Text(s[0], "^ProfileView/deltaIncome"));
        Assert.False(Open(s[1], "^ProfileView/photoView"));
        // 每日金币：7天，今天的领一次，红点灭
        Assert.Equal(7, s[1].Split('\n').Count(l => l.StartsWith("Canvas/UI_DailyView/text_DailyGolds_") && l.EndsWith(": 7.2K")));
        // After the claim, today's marker shows and btn_Get is no longer interactable, so the
        // second btn_Get click in the script pays nothing.
        Assert.True(Open(s[2], "go_DailyGots_" + today));
        Assert.Contains("not interactable: Canvas/UI_DailyView/btn_Get", s[2]);
        Assert.False(Open(s[2], "go_DailyMessage"));
        // 再打开资料，总金币更新
        Assert.Equal("1.127M", Text(s[2], "^ProfileView/totalIncome"));
        // Read from the save written at the end of the run, after the profile was closed.
        Assert.Equal("Tom", run.Save["playerInfo"]["title"].Value<string>());
        Assert.Equal(4, run.Save["playerInfo"]["photo"].Value<int>());

        // 一周后同一天：红点亮，又能领；名字头像还在
        Earlier(run, ("LastGetDairyTime", 7 * 24));
        // Exactly seven days back keeps today's weekday slot. The claim adds 7.2K, taking 1.127M
        // to 1.134M.
        s = Play(run, "go_DailyMessage|~/btn_Profile|wait 0.3|^ProfileView/btn_Close|~/btn_DailyReward|wait 0.3|"
            + "go_DailyGots_" + today + "|^DailyView/btn_Get|wait 0.3|@1|show " + Money + "|go_DailyMessage");
        Assert.True(Open(s[0], "go_DailyMessage"));
        Assert.False(Open(s[0], "go_DailyGots_" + today));
        Assert.Equal("1.134M", Text(s[1], Money));
        Assert.False(Open(s[1], "go_DailyMessage"));
        Assert.Equal("Tom", run.Save["playerInfo"]["title"].Value<string>());
        Assert.Equal(4, run.Save["playerInfo"]["photo"].Value<int>());
    }

    /// <summary>
    /// Works through the main view's code panels and side buttons in one run, seeded with a
    /// preferences file that records one invite. Checks that each code pays once, each panel closes
    /// and the prefs counters reach 1.
    /// </summary>
    [Fact]
    public void MainScreenCodesPayOnceAndItsPanelsOpenAndClose()
    {
        var run = new GameRun();
        // The data directory has to exist before PlayerPrefs.json can be written into it ahead of
        // the first Play.
        Directory.CreateDirectory(run.DataDir);
        File.WriteAllText(Path.Combine(run.DataDir, "PlayerPrefs.json"), "{\"numinvite\":1}");   // 已邀请一人
        // The legend code is typed once but btn_ConversionLegend is pressed twice; the second
        // press yields the message captured in s[2]. btn_GoEvaluate and both conversion buttons
        // are also pressed twice each.
        string[] s = Play(run, "~/btn_OpenLengendPanel|type inputLegend 520|btn_ConversionLegend|wait 0.3|@1|show " + Money + "|~/LegendPanel|"
            + "~/btn_OpenLengendPanel|btn_ConversionLegend|wait 0.3|@2|show ^MessageView|btn_CloseLegendPanel|"
            + "~/ButtonEvaluate|btn_GoEvaluate|btn_GoEvaluate|wait 0.3|@3|show " + Money + "|~/ButtonEvaluate|btn_CloseEvaluate|"
            + "~/btn_Invite|~/InvitePanel/transform_Invite/#0/#6|type InvitePanel/Panel/bg/InputField friend|~/InvitePanel/btn_Conversion|@4|~/CountDownPanel|"
            + "btn_CloseCountDownPanel|~/InvitePanel/btn_CloseInvite|~/btn_Invite|~/InvitePanel/transform_Invite/#0/#6|~/InvitePanel/btn_CloseInvite|"
            + "~/btn_DouYin|type obj_douyin/InputField me|~/DouYinPanel/btn_ConversionDouyin|wait 0.3|@5|show ^MessageView|~/DouYinPanel/btn_ConversionDouyin|"
            + "~/DouYinPanel/btn_CloseDouyin|~/DouYinPanel|~/btn_Video|type ~/VideoPanel/Panel/InputField me|~/VideoPanel/btn_ConversionVideo|"
            + "~/VideoPanel/btn_ConversionVideo|~/VideoPanel/btn_CloseVideo|~/btn_Read|@6|~/panelRead|~/panelRead/btn_Back1|@7|~/panelRead|"
            + "~/btn_OpenMoreGame|~/MoreGamePanel/btn_ChengLong|~/MoreGamePanel/btn_CloseMoreGame|~/btn_GoWeiBo|~/btn_Menu|~/btn_Menu|"
            + "@8|show " + Money + "|~/btn_Randombtn|~/panelRandom/btn_Recive|wait 0.3|@9|show " + Money + "|~/panelRandom|~/btn_Randombtn|"
            + "~/btn_Automatic|~/AutomaticPanel/btn_AdAutomatic|~/AutomaticPanel/btn_CloseAutomatic|@10|show ~/txt_AutomaticNumber|hire 4");

        // 传说码520一次
        Assert.Equal("2.786M", Text(s[1], Money));
        Assert.False(Open(s[1], "~/LegendPanel"));
        // s[2] follows the second press with the same code.
        Assert.Contains(": This code has already been used", s[2]);
        // 评价888888一次
        Assert.Single(s[2].Split('\n'), l => l.StartsWith("OpenURL https://www.taptap.com/app/") && l.EndsWith("/review"));
        Assert.Equal("3.675M", Text(s[3], Money));
        Assert.False(Open(s[3], "~/ButtonEvaluate"));
        // 邀请码；第一位的邀请奖励领过，再打开也不能再领
        Assert.True(Open(s[4], "~/CountDownPanel"));
        // The seed only set numinvite, so this counter was written during the run.
        Assert.Equal(1, run.Prefs["invite"].Value<int>());
        // The second click on the first invite entry, after reopening the panel, is refused.
        Assert.Contains("not interactable: " + M + "InvitePanel/transform_Invite/#0/#6", s[4]);
        // 抖音账号：一次，面板能关
        Assert.Contains(": Submitted! The reward arrives in 3 hours", s[5]);
        Assert.Contains("not interactable: " + M + "DouYinPanel/btn_ConversionDouyin", s[5]);
        Assert.False(Open(s[5], "~/DouYinPanel"));
        Assert.Equal(1, run.Prefs["douyin"].Value<int>());
        // 视频账号填在视频面板自己的输入框里，收一次
        Assert.Contains("not interactable: " + M + "VideoPanel/btn_ConversionVideo", s[5]);
        // The second btn_ConversionVideo press is refused and the counter stays 1.
        Assert.Equal(1, run.Prefs["video"].Value<int>());
        // 阅读、更多游戏、链接
        Assert.True(Open(s[6], "~/panelRead"));
        Assert.False(Open(s[7], "~/panelRead"));
        Assert.Contains("OpenURL http://h.lequ.com/", s[7]);
        Assert.Contains("OpenURL https://weibo.com/", s[7]);
        // 随机奖励
        Assert.NotEqual(Text(s[8], Money), Text(s[9], Money));
        Assert.False(Open(s[9], "~/btn_Randombtn"));
        // 自动招募：4下招一只
        Assert.Equal("4", Text(s[10], "~/txt_AutomaticNumber"));
        // The first employee slot holds a cat after the four hires.
        Assert.True(run.Save["Employees"]["0"]["HasData"].Value<bool>());
    }

    /// <summary>
    /// Starts the ad speed-up and the express timer, then moves RankStartTime and TaskUpdateTime
    /// back and plays again. Running timers should continue, and expired ones should pay or reset.
    /// </summary>
    [Fact]
    public void TimedRewardsCarryOverARestart()
    {
        var run = new GameRun();
        string[] s = Play(run, "hire 2|~/btn_Ad|wait 1.5|@1|show ~/text_AdTime|~/btn_Ad1|~/btn_Setting|wait 0.5|show ^SettingView|"
            + "^SettingView/btn_Back|~/btn_Express|wait 1.2|@2|show ~/text_ExpressTime|show " + Money + "|"
            + "~/expressPanel/btn_ExpressAd|wait 0.3|~/expressPanel/btn_ExpressAd|~/btn_SpeedExpress|wait 1.2|@3|show ~/text_ExpressTime|show " + Money);

        // 加速广告600秒
        Assert.StartsWith("00:09:5", Text(s[1], "~/text_AdTime"));
        Assert.Contains("not interactable: " + M + "btn_Ad1", s[1]);
        Assert.Contains(": Double speed", s[1]);
        // 快递4小时，领一次，加速减1小时
        Assert.StartsWith("3:59:5", Text(s[2], "~/text_ExpressTime"));
        Assert.False(Open(s[2], "~/expressPanel/btn_ExpressAd"));
        // The express reward has no fixed amount, so money is only compared across @2 and @3.
        Assert.NotEqual(Text(s[2], Money), Text(s[3], Money));
        Assert.StartsWith("2:59:5", Text(s[3], "~/text_ExpressTime"));

        // 25小时后排名发奖，9小时后任务重置，倒计时接着走
        Earlier(run, ("RankStartTime", 25), ("TaskUpdateTime", 9));
        s = Play(run, "show ~/text_AdTime|~/btn_Ad|show " + Money + "|~/RankRewardPanel/btn_RankReward|wait 0.3|@1|show " + Money + "|"
            + "~/RankRewardPanel/btn_RankReward|show ~/text_RankTime|show ~/text_ExpressTime|~/btn_Express|~/btn_Task|wait 0.5|show ^TaskView");
        string adTime = Text(s[0], "~/text_AdTime");
        // The ad timer kept running across the restart; depending on how long both runs took, it
        // may already be inside minute eight.
        Assert.True(adTime.StartsWith("00:09:") || adTime.StartsWith("00:08:"), adTime);
        Assert.Contains("not interactable: " + M + "btn_Ad", s[0]);
        // 排名奖励 4 × 2000 一次
        Assert.Equal("1.264M", Text(s[0], Money));
        // The claim moves money from 1.264M to 1.272M, exactly 8000. The check on the next line
        // shows the button hidden afterwards.
        Assert.Equal("1.272M", Text(s[1], Money));
        Assert.False(Open(s[1], "~/RankRewardPanel/btn_RankReward"));
        // Claiming starts a fresh 24-hour rank countdown.
        Assert.StartsWith("23:59:", Text(s[1], "~/text_RankTime"));
        Assert.StartsWith("3:59:", Text(s[1], "~/text_ExpressTime"));
        Assert.Contains("not interactable: " + M + "btn_Express", s[1]);
        // The same task read 2/20 before the reset; its timer starts again near eight hours.
        Assert.Contains("TaskItem(Clone)_3_2: 0/20", s[1]);
        Assert.StartsWith("7:59:5", Text(s[1], "^TaskView/timeText"));
    }
}

/// <summary>
/// AudioController plays through AudioManager: muted effects play nothing; the music pauses and resumes.
/// The shop's countdown stops at zero.
/// </summary>
[Collection("Rules")]
public class ScreenRuleTests
{
    /// <summary>
    /// Installs a SaveData with full volumes through its private static field and runs two frames
    /// so both components start. After each call it counts audible AudioSources by clip name.
    /// </summary>
    [Fact]
    public void MutedEffectsPlayNothingAndMusicPausesAndResumes()
    {
        // Reflection on the non-public static field lets the test supply its own SaveData; the
        // finally block sets it back to null.
        FieldInfo instance = typeof(SaveData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
        var save = new SaveData { EffectVolume = 1f, BgmVolume = 1f };
        instance.SetValue(null, save);
        var go = new GameObject("Audio");
        try
        {
            go.AddComponent<AudioManager>();
            go.AddComponent<AudioController>();
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            // Counts only sources playing the named clip at a volume above zero, so a silent
            // source is not counted.
            Func<string, int> playing = clip => UnityEngine.Object.FindObjectsOfType<AudioSource>().Count(a => a.isPlaying && a.clip.name == clip && a.volume > 0);

            AudioController._instance.PlayMusic(5);
            Assert.Equal(1, playing("Click"));
            Assert.Equal(1, playing("Bgm"));
            // The controller uses this same SaveData object, so setting the flag changes the next
            // calls: Cat1 from PlayMusic(0) is not heard, and Click stays at one.
            save.MuteEffect = true;
            AudioController._instance.PlayMusic(0);
            AudioController._instance.PlayMusic(5);
            Assert.Equal(0, playing("Cat1"));
            Assert.Equal(1, playing("Click"));

            AudioController._instance.PauseMusic();
            Assert.Equal(0, playing("Bgm"));
            // MuteBgm is cleared before OpenMusic so that the music can resume.
            save.MuteBgm = false;
            AudioController._instance.OpenMusic();
            Assert.Equal(1, playing("Bgm"));
        }
        finally
        {
            // Destroys the audio object and the GameObjectPool instance and runs a frame so the
            // destruction takes effect. Then clears both statics so later tests in the Rules
            // collection start without them.
            UnityEngine.Object.Destroy(go);
            UnityEngine.Object.Destroy(GameObjectPool.Instance.gameObject);
            EngineLoop.RunFrame();
            AudioController._instance = null;
            instance.SetValue(null, null);
        }
    }

    /// <summary>
    /// Builds a UITopUpView on an inactive object so ViewName and CountDownTime are set before
    /// activation. Before each of four frames it forces the private timer to one second.
    /// </summary>
    [Fact]
    public void TopUpCountdownStopsAtZero()
    {
        var go = new GameObject("TopUp");
        // Stays inactive until configured, so the view's enable-time code sees the test values.
        go.SetActive(false);
        var view = go.AddComponent<UITopUpView>();
        view.ViewName = "TopUpTest";
        view.CountDownTime = 2;
        go.SetActive(true);
        // Fetched so that its object can be destroyed in finally.
        GameObject manager = UIManager.Instance.gameObject;
        try
        {
            // 每帧都让计时满一秒：2 秒的倒计时走完后停在 0:00
            FieldInfo timer = typeof(UITopUpView).GetField("sec_timer", BindingFlags.NonPublic | BindingFlags.Instance);
            // Four ticks against a two-second countdown: two reach zero, and two more show that it
            // stays there.
            for (int i = 0; i < 4; i++)
            {
                timer.SetValue(view, 1f);
                EngineLoop.RunFrame();
            }
            // The expected text uses a full-width colon.
            Assert.Equal("0：00", view.GameCountTimeText.text);
            Assert.True(view.Unlock_10Min.activeSelf);
        }
        finally
        {
            go.SetActive(false);
            UnityEngine.Object.Destroy(go);
            UnityEngine.Object.Destroy(manager);
            EngineLoop.RunFrame();
        }
    }
}
