using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The side screens, played from a fresh start: achievements, tasks, settings, profile, shop,
/// other apps, daily coins and the main screen's extras.
/// </summary>
public class ScreenTests
{
    const string Main = "Canvas/UI_MainGameView/";
    const string Money = Main + "text_MoneyText_All";
    const string Agree = "click Canvas/UserAgreement_Panel(Clone)/YBtn";

    // "click @k" prints "not found: @k": the output between two marks is one step
    static string Step(string output, int k)
    {
        string[] parts = output.Split("not found: @");
        return k < parts.Length ? parts[k] : "";
    }

    // a probe "click PATH" on an object without a button says whether it is shown
    static bool Shown(string step, string path)
    {
        Assert.True(step.Contains("not clickable: " + path) || step.Contains("inactive: " + path), path + " not probed");
        return step.Contains("not clickable: " + path);
    }

    static IEnumerable<string> Hire(int times)
    {
        return Enumerable.Repeat("click " + Main + "btn_Hire", times).Append("wait 0.5");
    }

    // two new cats merged, the merged cat sold: frees the grid again
    static IEnumerable<string> MergeCycle()
    {
        return Hire(10).Concat(new[] { "drag GridContent/#0 GridContent/#1", "wait 0.5", "drag GridContent/#1 " + Main + "Button", "wait 0.3" });
    }

    static DateTime Time(JObject save, string key)
    {
        return save[key].Value<DateTime>();
    }

    static void EditSave(GameRun run, Action<JObject> edit)
    {
        JObject save = run.Save;
        edit(save);
        System.IO.File.WriteAllText(System.IO.Path.Combine(run.DataDir, "Data", "Save"), save.ToString());
    }

    [Fact]
    public void AchievementsAndTasksPayOnceAndTheRedDotFollowsThem()
    {
        var run = new GameRun();
        var c = new List<string> { Agree };
        c.AddRange(Hire(2));
        c.AddRange(new[] { "click " + Main + "btn_Task", "wait 0.5", "show Canvas/UI_TaskView", "click Canvas/UI_TaskView/btn_Back", "wait 1" });
        c.AddRange(Hire(8));
        c.AddRange(new[] { "drag GridContent/#0 GridContent/#1", "wait 0.5", "drag GridContent/#1 " + Main + "Button", "wait 0.3" });
        for (int i = 0; i < 4; i++)
            c.AddRange(MergeCycle());
        c.AddRange(new[] {
            "click @1", "click " + Main + "go_SettingMessage", "click " + Main + "btn_Setting", "wait 0.5", "click Canvas/UI_SettingView/Task_Message",
            "click Canvas/UI_SettingView/btn_Back", "wait 1", "click " + Main + "btn_Achievement", "wait 0.5", "show Canvas/UI_AchievementView",
            "click layoutForAchievement/#0/#5", "click RewardPanel/btn_Reward", "wait 0.3",
            "click @2", "show " + Money, "click RewardPanel/btn_Reward", "click layoutForAchievement/#0/#5",
            "click layoutForAchievement/#1/#5", "click RewardPanel/btn_AdReward", "wait 0.3",
            "click @3", "show " + Money, "click Canvas/UI_AchievementView/btn_Back", "wait 1", "click " + Main + "btn_Task", "wait 0.5",
            "click layoutForTask/#0/#2", "click layoutForTask/#2/#5", "wait 0.3", "click layoutForTask/#0/#2", "click layoutForTask/#2/#5", "wait 0.3",
            "click @4", "show " + Money, "click " + Main + "go_SettingMessage" });
        string output = run.Play(c.ToArray());

        // 任务进度：雇佣两次
        Assert.Contains("TaskItem(Clone)_3_2: 2/20", Step(output, 0));
        Assert.Contains("Canvas/UI_TaskView/timeText: 7:59:5", Step(output, 0));
        // 成就和任务可领：主界面和设置里的红点
        Assert.True(Shown(Step(output, 1), Main + "go_SettingMessage"));
        Assert.True(Shown(Step(output, 1), "Canvas/UI_SettingView/Task_Message"));
        // 16行：两个达成的显示名字，其余是问号
        Assert.Equal(16, Step(output, 1).Split('\n').Count(l => l.EndsWith("AchievementItem(Clone)_1: ???") || l.EndsWith("AchievementItem(Clone)_1: Foodie") || l.EndsWith("AchievementItem(Clone)_1: Free Spirit")));
        Assert.Contains("AchievementItem(Clone)_1: Free Spirit", Step(output, 1));
        // 领取：1000 × 最高等级2；再点无效
        Assert.Equal("1.122M", GameRun.Shown(Step(output, 2), Money));
        Assert.Contains("inactive: RewardPanel/btn_Reward", Step(output, 2));
        Assert.Contains("inactive: layoutForAchievement/#0/#5", Step(output, 2));
        // 看广告领取：2000 × 2 × 5
        Assert.Equal("1.142M", GameRun.Shown(Step(output, 3), Money));
        // 任务：500 × 2，看广告 1000 × 5 × 2，各一次
        Assert.Contains("not interactable: layoutForTask/#0/#2", Step(output, 3));
        Assert.Equal("1.153M", GameRun.Shown(Step(output, 4), Money));
        Assert.False(Shown(Step(output, 4), Main + "go_SettingMessage"));
        // 震动默认关闭
        Assert.DoesNotContain("Vibrate", output);
        Assert.Equal(new[] { true, true }, run.Save["GetAchievementRewardList"].Values<bool>().Take(2));
    }

    [Fact]
    public void SettingsShopAndOtherAppsFromTheirButtons()
    {
        var run = new GameRun();
        var c = new List<string> {
            Agree, "click " + Main + "btn_Setting", "wait 0.5",
            "click btn_Sound", "click @1", "click SoundMute", "click btn_Sound", "click @2", "click SoundMute", "click btn_Sound",
            "click btn_Help", "click @3", "click helpPanel", "click btn_CloseHelp", "click @4", "click helpPanel",
            "click btn_Privacy", "click btn_Deal", "click Canvas/UI_SettingView/btn_GoWeiBo", "click btn_Shake",
            "click Canvas/UI_SettingView/btn_Archives", "wait 0.5",
            "type appPanel/InputField 123", "click Canvas/UI_OtherAppView/btn_Conversion", "click @5", "click hint",
            "type appPanel/InputField 666", "click Canvas/UI_OtherAppView/btn_Conversion", "click @6", "click hint", "click hint/btn_Close",
            "click Canvas/UI_OtherAppView/btn_Conversion", "click @7", "click hint",
            "click btn_Weibo", "click btn_Tieba", "click btn_Weixin", "click Canvas/UI_OtherAppView/btn_Back", "wait 1",
            "click Canvas/UI_SettingView/btn_Back", "wait 1", "click @8", "click Canvas/UI_OtherAppView", "click Canvas/UI_SettingView",
            "click " + Main + "btn_Share", "wait 0.5", "type appPanel/InputField 666", "click Canvas/UI_OtherAppView/btn_Conversion",
            "click Canvas/UI_OtherAppView/btn_Back", "wait 1", "show " + Money };
        c.AddRange(Hire(10));
        c.AddRange(new[] { "click @9", "drag GridContent/#0 GridContent/#1", "wait 0.5",
            "click @10", "click " + Main + "btn_TopUp", "wait 1.5", "show Canvas/UI_TopUpView",
            "click Canvas/UI_TopUpView/btn_TopUp", "wait 0.3", "click Canvas/UI_TopUpPanelView", "click btn_Close_GiftPackageView", "click @11", "click Canvas/UI_TopUpPanelView",
            "click Canvas/UI_TopUpView/btn_Roulette", "wait 0.3", "click Canvas/UI_RouletteView", "click Canvas/UI_TopUpView/btn_Back", "click Canvas/UI_TopUpView" });
        string output = run.Play(c.ToArray());

        // 声音：关、开、关
        Assert.True(Shown(Step(output, 1), "SoundMute"));
        Assert.False(Shown(Step(output, 2), "SoundMute"));
        Assert.True(run.Save["MuteBgm"].Value<bool>());
        // 帮助开关；隐私、条款、社交链接
        Assert.True(Shown(Step(output, 3), "helpPanel"));
        Assert.False(Shown(Step(output, 4), "helpPanel"));
        Assert.Contains("OpenURL https://privacy.example/", Step(output, 4));
        Assert.Contains("OpenURL https://docs.example/terms", Step(output, 4));
        Assert.Contains("OpenURL https://social.example/studio-team", Step(output, 4));
        // 其他应用：别的码不给，666给一次并提示，再用不给
        Assert.False(Shown(Step(output, 5), "hint"));
        Assert.True(Shown(Step(output, 6), "hint"));
        Assert.False(Shown(Step(output, 7), "hint"));
        Assert.Contains("OpenURL https://forum.example/studio", Step(output, 7));
        Assert.Equal(1, run.Prefs["conversion"].Value<int>());
        // 返回：两个界面都滑走关闭；主界面分享再输666也不给
        Assert.False(Shown(Step(output, 8), "Canvas/UI_OtherAppView"));
        Assert.False(Shown(Step(output, 8), "Canvas/UI_SettingView"));
        Assert.Equal("2.12M", GameRun.Shown(Step(output, 8), Money));
        // 打开震动后，合成出新等级的猫时震动
        Assert.Contains("Vibrate", Step(output, 9));
        // 商店：爱心、倒计时；充值面板关闭；转盘打开；返回关闭
        string shop = Step(output, 10);
        Assert.Equal("0", GameRun.Shown(shop, "Canvas/UI_TopUpView/TopUpHeartAllText"));
        Assert.StartsWith("71:59:", GameRun.Shown(shop, "Canvas/UI_TopUpView/timeLab"));
        Assert.NotNull(GameRun.Shown(shop, "Canvas/UI_TopUpView/GameCountTimeText2"));
        Assert.True(Shown(shop, "Canvas/UI_TopUpPanelView"));
        Assert.False(Shown(Step(output, 11), "Canvas/UI_TopUpPanelView"));
        Assert.True(Shown(Step(output, 11), "Canvas/UI_RouletteView"));
        Assert.False(Shown(Step(output, 11), "Canvas/UI_TopUpView"));
    }

    [Fact]
    public void ProfileIsKeptAndDailyCoinsComeOncePerDay()
    {
        var run = new GameRun();
        int today = (int)DateTime.Now.DayOfWeek;
        var c = new List<string> { Agree };
        c.AddRange(Hire(5));
        c.AddRange(new[] {
            "click " + Main + "btn_Profile", "wait 1.2", "show Canvas/UI_ProfileView",
            "type Canvas/UI_ProfileView/playerName Tom", "send Canvas/UI_ProfileView TogglePhotoView", "wait 0.2",
            "send slideContent/#3 ChangePhoto", "click @1", "click Canvas/UI_ProfileView/photoView", "send Canvas/UI_ProfileView Close",
            "click " + Main + "btn_DailyReward", "wait 0.3", "show Canvas/UI_DailyView", "click Canvas/UI_DailyView/btn_Get", "wait 0.3",
            "click @2", "click go_DailyGots_" + today, "click Canvas/UI_DailyView/btn_Get", "click Canvas/UI_DailyView/btn_Close", "click go_DailyMessage",
            "click " + Main + "btn_Profile", "wait 1.2", "show Canvas/UI_ProfileView/totalIncome" });
        string output = run.Play(c.ToArray());

        Assert.Equal("1.12M", GameRun.Shown(Step(output, 0), "Canvas/UI_ProfileView/totalIncome"));
        Assert.Equal("2", GameRun.Shown(Step(output, 0), "Canvas/UI_ProfileView/deltaIncome"));
        Assert.False(Shown(Step(output, 1), "Canvas/UI_ProfileView/photoView"));
        // 一周7天，今天的领一次（广告），红点灭
        Assert.Equal(7, Step(output, 1).Split('\n').Count(l => l.StartsWith("Canvas/UI_DailyView/text_DailyGolds_") && l.EndsWith(": 7.2K")));
        Assert.Contains("ad shown: reward", Step(output, 1));
        Assert.True(Shown(Step(output, 2), "go_DailyGots_" + today));
        Assert.Contains("not interactable: Canvas/UI_DailyView/btn_Get", Step(output, 2));
        Assert.False(Shown(Step(output, 2), "go_DailyMessage"));
        // 再打开资料：总金币跟着变
        Assert.Equal("1.127M", GameRun.Shown(Step(output, 2), "Canvas/UI_ProfileView/totalIncome"));
        JObject info = (JObject)run.Save["playerInfo"];
        Assert.Equal("Tom", info["title"].Value<string>());
        Assert.Equal(4, info["photo"].Value<int>());

        // 一周后的同一天：红点又亮，又能领；名字和头像还在
        EditSave(run, save => save["LastGetDairyTime"] = Time(save, "LastGetDairyTime").AddDays(-7));
        output = run.Play("click go_DailyMessage", "click " + Main + "btn_Profile", "wait 0.3", "send Canvas/UI_ProfileView Close",
            "click " + Main + "btn_DailyReward", "wait 0.3", "click go_DailyGots_" + today, "click Canvas/UI_DailyView/btn_Get", "wait 0.3",
            "show " + Money, "click go_DailyMessage");
        Assert.Contains("not clickable: go_DailyMessage", output);
        Assert.Contains("inactive: go_DailyGots_" + today, output);
        Assert.Equal("1.134M", GameRun.Shown(output, Money));
        Assert.Contains("inactive: go_DailyMessage", output);
        info = (JObject)run.Save["playerInfo"];
        Assert.Equal("Tom", info["title"].Value<string>());
        Assert.Equal(4, info["photo"].Value<int>());
    }

    [Fact]
    public void MainScreenCodesPayOnceAndItsPanelsOpenAndClose()
    {
        var run = new GameRun();
        string output = run.Play(Agree,
            "click " + Main + "btn_OpenLengendPanel", "type inputLegend 520", "click btn_ConversionLegend", "wait 0.3",
            "click @1", "show " + Money, "click " + Main + "LegendPanel",
            "click " + Main + "btn_OpenLengendPanel", "click btn_ConversionLegend", "wait 0.3",
            "click @2", "show Canvas/UI_MessageView", "click btn_CloseLegendPanel",
            "click " + Main + "ButtonEvaluate", "click btn_GoEvaluate", "click btn_GoEvaluate", "wait 0.3",
            "click @3", "show " + Money, "click " + Main + "ButtonEvaluate", "click btn_CloseEvaluate",
            "click " + Main + "btn_Invite", "type InvitePanel/Panel/bg/InputField friend", "click " + Main + "InvitePanel/btn_Conversion",
            "click @4", "click " + Main + "CountDownPanel", "click btn_CloseCountDownPanel", "click " + Main + "InvitePanel/btn_CloseInvite",
            "click " + Main + "btn_DouYin", "type obj_douyin/InputField me", "click " + Main + "DouYinPanel/btn_ConversionDouyin", "wait 0.3",
            "click @5", "show Canvas/UI_MessageView", "click " + Main + "DouYinPanel/btn_ConversionDouyin", "click " + Main + "DouYinPanel/btn_CloseDouyin",
            "click " + Main + "DouYinPanel",
            "click " + Main + "btn_Read", "click @6", "click " + Main + "panelRead", "click " + Main + "panelRead/btn_Back1", "click @7", "click " + Main + "panelRead",
            "click " + Main + "btn_OpenMoreGame", "click " + Main + "MoreGamePanel/btn_ChengLong", "click " + Main + "MoreGamePanel/btn_CloseMoreGame",
            "click " + Main + "btn_GoWeiBo", "click " + Main + "btn_Menu", "click " + Main + "btn_Menu",
            "click @8", "show " + Money, "click " + Main + "btn_Randombtn", "click " + Main + "panelRandom/btn_Recive", "wait 0.3",
            "click @9", "show " + Money, "click " + Main + "panelRandom", "click " + Main + "btn_Randombtn",
            "click " + Main + "btn_Automatic", "click " + Main + "AutomaticPanel/btn_AdAutomatic", "click " + Main + "AutomaticPanel/btn_CloseAutomatic",
            "click @10", "show " + Main + "txt_AutomaticNumber",
            "click " + Main + "btn_Hire", "click " + Main + "btn_Hire", "click " + Main + "btn_Hire", "click " + Main + "btn_Hire");

        // 传说码520：1666666一次，面板自己关上；再输提示已用
        Assert.Equal("2.786M", GameRun.Shown(Step(output, 1), Money));
        Assert.False(Shown(Step(output, 1), Main + "LegendPanel"));
        Assert.Contains(": This code has already been used", Step(output, 2));
        // 评价：888888一次，打开评价链接，按钮隐藏
        Assert.Equal(1, Step(output, 2).Split('\n').Count(l => l.StartsWith("OpenURL https://www.taptap.com/app/") && l.EndsWith("/review")));
        Assert.Equal("3.675M", GameRun.Shown(Step(output, 3), Money));
        Assert.Contains("inactive: " + Main + "ButtonEvaluate", Step(output, 3));
        // 邀请码：倒计时面板
        Assert.True(Shown(Step(output, 4), Main + "CountDownPanel"));
        Assert.Equal(1, run.Prefs["invite"].Value<int>());
        // 抖音账号：3小时后到账的提示；只能提交一次，面板还能关上
        Assert.Contains(": Submitted! The reward arrives in 3 hours", Step(output, 5));
        Assert.Contains("not interactable: " + Main + "DouYinPanel/btn_ConversionDouyin", Step(output, 5));
        Assert.False(Shown(Step(output, 5), Main + "DouYinPanel"));
        Assert.Equal(1, run.Prefs["douyin"].Value<int>());
        // 阅读面板开关，更多游戏和社交链接
        Assert.True(Shown(Step(output, 6), Main + "panelRead"));
        Assert.False(Shown(Step(output, 7), Main + "panelRead"));
        Assert.Contains("OpenURL http://h.lequ.com/", Step(output, 7));
        Assert.Contains("OpenURL https://weibo.com/", Step(output, 7));
        // 随机奖励：领取后面板和按钮都不见了，金币变了
        Assert.NotEqual(GameRun.Shown(Step(output, 8), Money), GameRun.Shown(Step(output, 9), Money));
        Assert.False(Shown(Step(output, 9), Main + "panelRandom"));
        Assert.Contains("inactive: " + Main + "btn_Randombtn", Step(output, 9));
        // 自动招募广告：次数5变4，招募条4下就满
        Assert.Equal("4", GameRun.Shown(Step(output, 10), Main + "txt_AutomaticNumber"));
        Assert.True(run.Save["Employees"]["0"]["HasData"].Value<bool>());
    }

    [Fact]
    public void TimedRewardsCarryOverARestart()
    {
        var run = new GameRun();
        var c = new List<string> { Agree };
        c.AddRange(Hire(2));
        c.AddRange(new[] {
            "click " + Main + "btn_Ad", "wait 1.5", "click @1", "show " + Main + "text_AdTime", "click " + Main + "btn_Ad1",
            "click " + Main + "btn_Setting", "wait 0.5", "show Canvas/UI_SettingView", "click Canvas/UI_SettingView/btn_Back",
            "click " + Main + "btn_Express", "wait 1.2", "click @2", "show " + Main + "text_ExpressTime", "show " + Money,
            "click " + Main + "expressPanel/btn_ExpressAd", "wait 0.3", "click " + Main + "expressPanel/btn_ExpressAd", "click " + Main + "btn_SpeedExpress", "wait 1.2",
            "click @3", "show " + Main + "text_ExpressTime", "show " + Money, "show Canvas/UI_MessageView" });
        string output = run.Play(c.ToArray());

        // 加速广告：600秒的倒计时，两个加速按钮不可点，设置里显示加速
        Assert.StartsWith("00:09:5", GameRun.Shown(Step(output, 1), Main + "text_AdTime"));
        Assert.Contains("not interactable: " + Main + "btn_Ad1", Step(output, 1));
        Assert.Contains(": Double speed for 10 minutes", Step(output, 1));
        // 快递：4小时倒计时，看广告领一次，加速快递减1小时
        Assert.StartsWith("3:59:5", GameRun.Shown(Step(output, 2), Main + "text_ExpressTime"));
        Assert.Contains("inactive: " + Main + "expressPanel/btn_ExpressAd", Step(output, 2));
        Assert.NotEqual(GameRun.Shown(Step(output, 2), Money), GameRun.Shown(Step(output, 3), Money));
        Assert.StartsWith("2:59:5", GameRun.Shown(Step(output, 3), Main + "text_ExpressTime"));

        // 25小时后：排名奖励；9小时后：任务重置；加速接着倒计时
        EditSave(run, save =>
        {
            save["RankStartTime"] = Time(save, "RankStartTime").AddHours(-25);
            save["TaskUpdateTime"] = Time(save, "TaskUpdateTime").AddHours(-9);
        });
        output = run.Play("show " + Main + "text_AdTime", "click " + Main + "btn_Ad", "show " + Money, "click " + Main + "RankRewardPanel/btn_RankReward", "wait 0.3",
            "click @1", "show " + Money, "click " + Main + "RankRewardPanel/btn_RankReward", "show " + Main + "text_RankTime",
            "show " + Main + "text_ExpressTime", "click " + Main + "btn_Express", "click " + Main + "btn_Task", "wait 0.5", "show Canvas/UI_TaskView");
        string adTime = GameRun.Shown(Step(output, 0), Main + "text_AdTime");
        Assert.True(adTime.StartsWith("00:09:") || adTime.StartsWith("00:08:"), adTime);
        Assert.Contains("not interactable: " + Main + "btn_Ad", Step(output, 0));
        // 排名奖励：最高等级猫的下一级收益 4 × 2000，只领一次
        Assert.Equal("1.264M", GameRun.Shown(Step(output, 0), Money));
        Assert.Equal("1.272M", GameRun.Shown(Step(output, 1), Money));
        Assert.Contains("inactive: " + Main + "RankRewardPanel/btn_RankReward", Step(output, 1));
        Assert.StartsWith("23:59:", GameRun.Shown(Step(output, 1), Main + "text_RankTime"));
        // 快递接着从开始时间倒计时（加速只在本次有效）
        Assert.StartsWith("3:59:", GameRun.Shown(Step(output, 1), Main + "text_ExpressTime"));
        Assert.Contains("not interactable: " + Main + "btn_Express", Step(output, 1));
        Assert.Contains("TaskItem(Clone)_3_2: 0/20", Step(output, 1));
        Assert.StartsWith("7:59:5", GameRun.Shown(Step(output, 1), "Canvas/UI_TaskView/timeText"));
    }
}

// 规则：静音的音效不播放（AudioController经AudioManager播放）
[Collection("Rules")]
public class ScreenRuleTests
{
    [Fact]
    public void MutedEffectsPlayNothingAndMusicPausesAndResumes()
    {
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
            Func<string, int> playing = clip => UnityEngine.Object.FindObjectsOfType<AudioSource>().Count(s => s.isPlaying && s.clip.name == clip && s.volume > 0);

            AudioController._instance.PlayMusic(5);
            Assert.Equal(1, playing("Click"));
            Assert.Equal(1, playing("Bgm"));
            save.MuteEffect = true;
            AudioController._instance.PlayMusic(0);
            AudioController._instance.PlayMusic(5);
            Assert.Equal(0, playing("Cat1"));
            Assert.Equal(1, playing("Click"));

            AudioController._instance.PauseMusic();
            Assert.Equal(0, playing("Bgm"));
            Assert.True(save.MuteBgm);
            save.MuteBgm = false;
            AudioController._instance.OpenMusic();
            Assert.Equal(1, playing("Bgm"));
        }
        finally
        {
            UnityEngine.Object.Destroy(go);
            UnityEngine.Object.Destroy(GameObjectPool.Instance.gameObject);
            EngineLoop.RunFrame();
            AudioController._instance = null;
            instance.SetValue(null, null);
        }
    }
}
