/*
 * Checks the ad layer and its helpers through the Wind stub classes and one scripted game run.
 * Most tests swap a new AdsManager into the private static _instance by reflection, set its
 * m_CurrentAds, call an Init method, then call ShowAD or ShowIntersititialAd and count how often
 * the callback runs. Unit ids named "error" or "skip" steer the stub ads into a failed load or a
 * skipped video. The bid ad tests record every listener callback in order, and the rest cover the
 * Ads table parser, NativeAdManager, NotifyManager, two data assets and the speed-up ad in a full
 * run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Wind.Advertisements;
using Xunit;

// AdsManager.Instance and NotifyManager are static, and the ad stand-ins print to Console.Out: run alone.
[CollectionDefinition("Ads", DisableParallelization = true)]
public class AdsCollection { }

/// <summary>
/// Console.SetOut is process-wide, so the native ad test's redirected output must not catch prints
/// from another test's ads. That is one more reason for the collection's no-parallel rule.
/// </summary>
[Collection("Ads")]
public class AdTests
{
    /// <summary>A fresh AdsManager as the singleton (its listeners report to Instance).</summary>
    static AdsManager FreshAds(AdsData ads)
    {
        // The constructor already fills m_CurrentAds from the shipped Data/Ads file, as the first
        // test reads it straight from a new manager.
        var manager = new AdsManager();
        // This makes AdsManager.Instance return this manager. Without the swap, callbacks from
        // this test's ads would reach a manager left behind by an earlier test.
        typeof(AdsManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, manager);
        // Null keeps the shipped ANDROID row, whose reward unit is reward-1 and whose interstitial
        // unit is interstitial-1.
        if (ads != null)
            manager.m_CurrentAds = ads;
        return manager;
    }

    /// <summary>
    /// The first row is the header, and each later row becomes one AdsData. A header that contains
    /// an earlier kind's name joins that kind's list. Reward and Reward2 give r1 and r2, Native and
    /// Native2 give n1 and n2, and Interstitial alone gives i1.
    /// </summary>
    [Fact]
    public void AdsConfigTakesUnitIdColumnsByHeader()
    {
        // The shipped Data/Ads file.
        AdsData shipped = new AdsManager().m_CurrentAds;
        Assert.Equal(PlatformType.ANDROID, shipped.Type);
        Assert.Equal("app-local", shipped.AppId);
        Assert.Equal("key-local", shipped.AppKey);
        Assert.Equal(new[] { "reward-1" }, shipped.RewardVideoAdId);
        Assert.Equal(new[] { "interstitial-1" }, shipped.IntersititialAdId);
        Assert.Equal(new[] { "native-1" }, shipped.NativeAdId);

        // Several columns of a kind: each following header that contains the first one's name.
        var rows = new List<string[]>
        {
            "ID,Type,AppId,AppKey,Reward,Reward2,Interstitial,Native,Native2".Split(','),
            "1,IOS,ia,ik,r1,r2,i1,n1,n2".Split(','),
            "2,ANDROID,aa,ak,r3,r4,i2,n3,n4".Split(','),
        };
        // Analysis is private, so it is reached by reflection. Three rows, header included, must
        // give Count 2.
        MethodInfo analysis = typeof(AdsManager).GetMethod("Analysis", BindingFlags.NonPublic | BindingFlags.Instance);
        var datas = (List<AdsData>)analysis.Invoke(new AdsManager(), new object[] { rows });
        Assert.Equal(2, datas.Count);
        Assert.Equal(PlatformType.IOS, datas[0].Type);
        Assert.Equal(new[] { "r1", "r2" }, datas[0].RewardVideoAdId);
        Assert.Equal(new[] { "i1" }, datas[0].IntersititialAdId);
        Assert.Equal(new[] { "n1", "n2" }, datas[0].NativeAdId);
        Assert.Equal(2, datas[1].ID);
        Assert.Equal("aa", datas[1].AppId);
        Assert.Equal(new[] { "r3", "r4" }, datas[1].RewardVideoAdId);
        Assert.Equal(new[] { "i2" }, datas[1].IntersititialAdId);
        Assert.Equal(new[] { "n3", "n4" }, datas[1].NativeAdId);
    }

    [Fact]
    public void RewardCallbackRunsOnlyWhenTheAdCloses()
    {
        int paid = 0;
        FreshAds(null).Init();
        // paid is checked right after each call, so the whole show and close finish before ShowAD
        // returns, and each call pays exactly once.
        AdsManager.Instance.ShowAD(5, () => paid++);
        Assert.Equal(1, paid);
        AdsManager.Instance.ShowAD(6, () => paid++);
        Assert.Equal(2, paid);
        // A later ad shown without a callback does not pay the earlier one again.
        AdsManager.Instance.ShowAD(7);
        Assert.Equal(2, paid);

        // Ads that never load never show, so never close: no reward.
        FreshAds(new AdsData { RewardVideoAdId = { "error" } }).InitReward();
        AdsManager.Instance.ShowAD(5, () => paid++);
        // No ANDROID row, or no unit ids: nothing happens.
        FreshAds(null).m_CurrentAds = null;
        AdsManager.Instance.InitReward();
        AdsManager.Instance.ShowAD(5, () => paid++);
        FreshAds(new AdsData()).InitReward();
        AdsManager.Instance.ShowAD(5, () => paid++);
        // The failed load, the missing row and the empty id list together leave paid at 2.
        Assert.Equal(2, paid);
    }

    [Fact]
    public void InterstitialCallbackRunsOnlyAfterACompletedVideo()
    {
        int done = 0;
        FreshAds(null).Init();
        // A second show of the same index also completes, so both callbacks run and done reaches
        // 2.
        AdsManager.Instance.ShowIntersititialAd(1, () => done++);
        AdsManager.Instance.ShowIntersititialAd(1, () => done++);
        Assert.Equal(2, done);

        // The stand-in's placement "skip": shown, skipped, closed.
        FreshAds(new AdsData { IntersititialAdId = { "skip" } }).InitIntersititial();
        AdsManager.Instance.ShowIntersititialAd(1, () => done++);
        FreshAds(null).m_CurrentAds = null;
        AdsManager.Instance.InitIntersititial();
        AdsManager.Instance.ShowIntersititialAd(1, () => done++);
        FreshAds(new AdsData()).InitIntersititial();
        AdsManager.Instance.ShowIntersititialAd(1, () => done++);
        // Skipped, missing-row and no-id cases together leave done at 2.
        Assert.Equal(2, done);
    }

    /// <summary>
    /// Records each callback as a short string, so a test can compare the whole call order at once.
    /// Load and close also record the placement id, which tells calls from different ads apart in
    /// the shared list.
    /// </summary>
    sealed class Recorder : IBidRewardVideoAdListener, IBidIntersititialAdListener
    {
        public readonly List<string> Calls = new List<string>();
        public void OnAdClick(BidRewardVideoAd ad) => Calls.Add("click");
        /// <summary>
        /// Writing IsCompletedView makes "close True bid-r" prove that the reward info marked the
        /// view as completed.
        /// </summary>
        public void OnAdClose(BidRewardVideoAd ad, RewardInfo info) => Calls.Add("close " + info.IsCompletedView + " " + ad.PlacementId);
        public void OnAdShow(BidRewardVideoAd ad) => Calls.Add("show");
        /// <summary>
        /// The "error" prefix marks a failed load and "video error" a failed show, as the
        /// assertions below rely on.
        /// </summary>
        public void OnError(BidRewardVideoAd ad, Error error) => Calls.Add("error " + error.Code);
        public void OnRewardVideoAdLoad(BidRewardVideoAd ad) => Calls.Add("load " + ad.PlacementId);
        public void OnVideoComplete(BidRewardVideoAd ad) => Calls.Add("complete");
        public void OnVideoError(BidRewardVideoAd ad, Error error) => Calls.Add("video error " + error.Code);
        public void OnAdClick(BidIntersititialAd ad) => Calls.Add("click");
        public void OnAdClose(BidIntersititialAd ad) => Calls.Add("close " + ad.PlacementId);
        public void OnAdShow(BidIntersititialAd ad) => Calls.Add("show");
        public void OnError(BidIntersititialAd ad, Error error) => Calls.Add("error " + error.Code);
        public void OnIntersititialAdLoad(BidIntersititialAd ad) => Calls.Add("load " + ad.PlacementId);
        public void OnVideoComplete(BidIntersititialAd ad) => Calls.Add("complete");
        public void OnVideoError(BidIntersititialAd ad, Error error) => Calls.Add("video error " + error.Code);
    }

    /// <summary>
    /// A show before any load records nothing, and a load sets Ready. A show uses the ad up, and a
    /// second show reports video error 600. After Dispose, a show records nothing more.
    /// </summary>
    [Fact]
    public void BidRewardVideoAdReportsLoadShowCloseAndErrors()
    {
        var rec = new Recorder();
        var ad = new BidRewardVideoAd(new Request { PlacementId = "bid-r", UserId = "u" });
        ad.SetBidRewardAdListener(rec);
        ad.ShowBidRewardVideoAd();           // nothing loaded: nothing happens
        Assert.False(ad.Ready());
        ad.LoadBidRewardVideoAd("token");
        Assert.True(ad.Ready());
        ad.ShowBidRewardVideoAd();
        Assert.False(ad.Ready());
        ad.ShowBidRewardVideoAd();           // shown already: a play error
        ad.Dispose();
        Assert.False(ad.Ready());
        // The expected list ends with the single video error from the earlier show, so this call
        // after Dispose adds no entry at all.
        ad.ShowBidRewardVideoAd();
        // A second Dispose must not throw.
        ad.Dispose();
        Assert.Equal(new[] { "load bid-r", "show", "complete", "close True bid-r", "video error 600" }, rec.Calls);

        // Placement "error" makes the load report code 600 through OnError, and the ad stays not
        // ready.
        var bad = new BidRewardVideoAd(new Request { PlacementId = "error" });
        bad.SetBidRewardAdListener(rec);
        bad.LoadBidRewardVideoAd("token");
        Assert.False(bad.Ready());
        Assert.Equal("error 600", rec.Calls.Last());
    }

    [Fact]
    public void BidIntersititialAdReportsLoadShowCloseAndErrors()
    {
        var rec = new Recorder();
        var ad = new BidIntersititialAd(new Request { PlacementId = "bid-i", UserId = "u" });
        ad.SetBidIntersititialAdListener(rec);
        // The expected list starts with the load, so this early show records nothing.
        ad.ShowBidIntersititialAd();
        Assert.False(ad.Ready());
        ad.LoadBidIntersititialAd("token");
        Assert.True(ad.Ready());
        ad.ShowBidIntersititialAd();
        // A second show of a used ad gives "video error 600".
        ad.ShowBidIntersititialAd();
        ad.Dispose();
        Assert.False(ad.Ready());
        ad.LoadBidIntersititialAd("again");  // after Dispose a load builds a new Java ad
        Assert.True(ad.Ready());
        Assert.Equal(new[] { "load bid-i", "show", "complete", "close bid-i", "video error 600", "load bid-i" }, rec.Calls);

        // A failed load here appends to the same recorder, so only its last entry is checked.
        var bad = new BidIntersititialAd(new Request { PlacementId = "error" });
        bad.SetBidIntersititialAdListener(rec);
        bad.LoadBidIntersititialAd("token");
        Assert.Equal("error 600", rec.Calls.Last());
    }

    /// <summary>
    /// The client prints the placement id when it renders. Console.Out is captured to read that
    /// line, and it is restored in finally so a throwing call cannot leave later tests writing into
    /// this StringWriter.
    /// </summary>
    [Fact]
    public void NativeAdManagerHandsCallsToItsClient()
    {
        var native = new NativeAdManager(new Request { PlacementId = "native-1" });
        TextWriter console = Console.Out;
        var screen = new StringWriter();
        Console.SetOut(screen);
        try
        {
            native.LoadNativeAd();
            native.RenderAdToScene(0, 0);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("ad shown: native-1", screen.ToString().Trim());
        // Two Disposes are allowed. The test then expects a load after Dispose to throw
        // NullReferenceException.
        native.Dispose();
        native.Dispose();
        Assert.Throws<NullReferenceException>(() => native.LoadNativeAd());
    }

    /// <summary>
    /// Each name keeps every method registered for it and calls them in registration order. A send
    /// to a name nobody registered does nothing.
    /// </summary>
    [Fact]
    public void NotifyManagerDeliversToEveryRegisteredMethod()
    {
        var got = new List<string>();
        NotifyManager.RegisterNotification("ads-test", o => got.Add("a:" + o));
        NotifyManager.RegisterNotification("ads-test", o => got.Add("b:" + o));
        NotifyManager.RegisterNotification("ads-other", o => got.Add("c:" + o));
        // With no argument, both listeners still run, and nothing is added after the colon.
        NotifyManager.SendNotification("ads-test");
        NotifyManager.SendNotification("ads-test", 7);
        // The "ads-" prefixed names keep these static registrations apart from any other test's.
        NotifyManager.SendNotification("ads-nobody", 1);
        Assert.Equal(new[] { "a:", "b:", "a:7", "b:7" }, got);
    }

    [Fact]
    public void DataAssetsChangeWhatTheirCommentsSay()
    {
        var gem = new DataGameItem("gem", null, 0);
        var coin = new DataGameItem("coin", null, 0);
        var items = new DataGameItemCollection();
        items.itemsCollection.Add(new StructGameItem { itemData = gem, amount = 1 });
        items.itemsCollection.Add(new StructGameItem { itemData = coin, amount = 2 });
        items.itemsCollection.Add(new StructGameItem { itemData = gem, amount = 3 });
        // AddItem adds to every entry named gem, not just the first: 1+10=11 and 3+10=13. coin
        // stays 2, and the unknown name "none" changes nothing.
        items.AddItem("gem", 10);
        items.AddItem("none", 10);
        Assert.Equal(new[] { 11, 2, 13 }, items.itemsCollection.Select(e => e.amount));

        var player = new DataPlayerAttributes();
        // The photo index lands in photo and the name in title.
        player.ChangeProfilePhoto(4);
        player.ChangePlayerName("Tom");
        Assert.Equal((4, "Tom"), (player.photo, player.title));
    }

    /// <summary>
    /// One scripted run. The first speed-up tap shows the reward ad once, and the button is then
    /// not interactable, so the second tap shows nothing. The other taps show two interstitials
    /// without disturbing the speed-up.
    /// </summary>
    [Fact]
    public void SpeedUpAdPaysOncePerTapAndInterstitialsBreakNothing()
    {
        var run = new GameRun();
        string screen = run.Play("click Canvas/UI_MainGameView/btn_Ad", "wait 1",
            "click Canvas/UI_MainGameView/btn_Ad", "click Canvas/UI_MainGameView/btn_Ad1",
            "click Canvas/UI_MainGameView/btn_Achievement", "wait 1",
            "click Canvas/UI_MainGameView/btn_Archives", "wait 1",
            "show Canvas/UI_MainGameView");
        Assert.Single(Regex.Matches(screen, "ad shown: reward-1"));
        Assert.Contains("not interactable: Canvas/UI_MainGameView/btn_Ad", screen);
        Assert.Equal(2, Regex.Matches(screen, "ad shown: interstitial-1").Count);
        // Txt_SpeedNumber reads 2 while the speed-up runs.
        Assert.Equal("2", GameRun.Shown(screen, "Canvas/UI_MainGameView/Txt_SpeedNumber"));
        Assert.StartsWith("00:09:5", GameRun.Shown(screen, "Canvas/UI_MainGameView/text_AdTime"));
        // The saved time left starts at 600 s (ten minutes). The three one-second waits take it a
        // few seconds lower, hence the range 590 to 600.
        float left = (float)run.Save["SpeedUpTotalTime"];
        Assert.InRange(left, 590, 600);
        // No stack frame from AdsManager or the Wind classes may appear in the log, so no
        // exception escaped the ad code.
        Assert.DoesNotContain("at AdsManager", run.Log);
        Assert.DoesNotContain("at Wind.", run.Log);
    }
}
