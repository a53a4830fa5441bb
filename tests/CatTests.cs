/*
 * Plays the main screen through GameRun command scripts of click, drag, wait and show steps, then
 * checks both what was printed and the saved JSON. Each show prints lines of the form "path:
 * text", which Lines and GameRun.Shown pick out; Level reads cat levels from the save. Shared
 * scripts (Hire, OpenGiftBox, BuildFirstBuilding) supply steps most tests repeat. Two tests start
 * from a changed save, one through MapTests.Prepared and one by editing the save file between two
 * Play calls on the same run.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The main screen's cats as a player drives them: hire, merge, gift box and story, work, collect, sell, cat shop, archive.
/// </summary>
public class CatTests
{
    const string Main = "Canvas/UI_MainGameView";
    /// <summary>
    /// The trailing "/#" lets a number address a grid slot by index, as in Grids + "0".
    /// </summary>
    const string Grids = Main + "/GridContent/#";
    const string Message = "Canvas/UI_MessageView/MessagePanel/MessagePanel_0";
    /// <summary>
    /// Show commands swap the clone name for "#row" to pick a row by index. The printed lines carry
    /// the clone name, which is what Lines matches on.
    /// </summary>
    const string Shop = "Canvas/UI_BuyView/layoutForEmployeeItem/employeeItem(Clone)";

    internal static IEnumerable<string> Hire(int clicks)
    {
        // Yields the same click command clicks times, ready for AddRange.
        return Enumerable.Repeat("click " + Main + "/btn_Hire", clicks);
    }

    // 合成出新的最高等级后：礼盒两秒后才能关，关掉后通知新猫
    internal static readonly string[] OpenGiftBox =
    {
        "click UI_GiftBoxView/BackButton", "wait 2.2", "click UI_GiftBoxView/BackButton", "wait 0.5",
        "show UI_NotificationView", "click UI_NotificationView/btn_Close_GetNewEmployee", "wait 0.5",
    };

    // 开局：建筑1在最高等级为1时花1M建好
    static readonly string[] BuildFirstBuilding =
    {
        "click " + Main + "/Btn_Building_01", "show UI_OfficeView/buildingItem_01/LevelText1",
        "click UI_OfficeView/btn_BuildingLevelUP_01", "click UI_OfficeView/btn_Back", "wait 1",
    };

    /// <summary>What `show` printed on every line that starts with PREFIX, without the prefix.</summary>
    static string[] Lines(string screen, string prefix)
    {
        // TrimEnd('\r') handles CRLF output. Without it, a line such as "path: 5\r" would keep the
        // carriage return in the value.
        return screen.Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.TrimEnd('\r').Substring(prefix.Length)).ToArray();
    }

    static int Level(JObject save, int slot)
    {
        // Employees is keyed by the slot number as a string.
        JToken data = save["Employees"][slot.ToString()]["EpyData"];
        // An empty slot's EpyData is JSON null, read as level 0, so a sold or merged-away slot
        // reads like an unused one.
        return data.Type == JTokenType.Null ? 0 : (int)data["Level"];
    }

    /// <summary>
    /// A whole opening from a fresh run. It covers hiring until the grid is full, building,
    /// merging, working, collecting, the speed-up ad, selling and the archive gift, then checks
    /// messages, money and the save.
    /// </summary>
    [Fact]
    public void HireMergeWorkAndCollectFromAFreshStart()
    {
        var run = new GameRun();
        var commands = new List<string> { "click UserAgreement_Panel(Clone)/YBtn" };
        commands.AddRange(Hire(4));
        commands.Add("show " + Grids + "0/Cat");                       // 4 x 20: the slider is not full yet
        commands.Add("show " + Grids + "0/img_GiftBox");
        commands.AddRange(Hire(1));
        commands.Add("show " + Grids + "0/img_GiftBox");                // the cat comes in its gift box, opened 5 s later
        // Five more clicks fill the second slot, and the eleventh click finds both slots taken.
        commands.AddRange(Hire(5));
        commands.AddRange(Hire(1));
        commands.Add("show " + Message);                                // two slots, both taken
        commands.AddRange(BuildFirstBuilding);
        // Two level-1 cats merge into level 2, a new highest level, so the gift box opens next.
        commands.Add("drag " + Grids + "0 " + Grids + "1");
        commands.AddRange(OpenGiftBox);
        // Refills the slot freed by the merge with a level-1 cat.
        commands.AddRange(Hire(5));
        commands.Add("drag " + Grids + "0 " + Grids + "1");             // level 1 onto level 2: they only swap
        commands.Add("drag " + Grids + "0 " + Main + "/Btn_Building_01");  // the level-2 cat goes to work
        commands.Add("show " + Main + "/Btn_Building_01/WorkPeople1");
        commands.Add("drag " + Grids + "1 " + Main + "/Btn_Building_01");  // one workplace only
        commands.Add("show " + Message);
        commands.Add("wait 5");
        commands.Add("click " + Grids + "0");                           // tapping a working cat takes it off work
        commands.Add("wait 1.2");                                       // the last coins fly in
        // Tapping the built building opens its mask with the gathered coins.
        commands.Add("click " + Main + "/Btn_Building_01");
        commands.Add("show " + Main + "/go_Mask_01");
        commands.Add("show " + Main + "/text_MoneyText_All");
        commands.Add("click " + Main + "/go_Mask_01/btn_Collect_01");
        commands.Add("wait 1");
        commands.Add("show " + Main + "/text_MoneyText_All");
        commands.Add("show " + Main + "/text_MoneyTexts_0");
        commands.Add("click " + Main + "/btn_Ad");                         // speed-up through the ad stand-in
        commands.Add("show " + Message);
        // Works again at double speed; the gain over four seconds is compared with the shown coins
        // at 597.
        commands.Add("drag " + Grids + "0 " + Main + "/Btn_Building_01");
        commands.Add("wait 4");
        commands.Add("click " + Grids + "0");
        commands.Add("show " + Main + "/text_MoneyTexts_0");
        commands.Add("drag " + Grids + "1 " + Main + "/Button");           // sell the level-1 cat
        commands.Add("show " + Message);
        commands.Add("click " + Main + "/Btn_Building_02");                // not built: the office opens
        commands.Add("show UI_OfficeView/buildingItem_02/LevelText1");
        // The opened gift box is gone again, giving the second inactive line.
        commands.Add("show " + Grids + "0/img_GiftBox");
        commands.Add("click " + Main + "/btn_Archives");                   // 2 cats reached: the gift needs 7
        commands.Add("wait 0.5");
        commands.Add("click UI_ArchiveView/btn_Gift");
        commands.Add("show " + Message);
        string screen = run.Play(commands.ToArray());

        Assert.Contains("inactive: " + Grids + "0/Cat", screen);
        // Of the three shows of img_GiftBox, only the one right after the fifth hire finds the box
        // active.
        Assert.Equal(2, Lines(screen, "inactive: " + Grids + "0/img_GiftBox").Length);
        string[] messages = Lines(screen, Message + ": ");
        Assert.Equal("No free space. Merge some cats first", messages[0]);
        // The first BackButton click falls inside the two seconds the box cannot be closed, so it
        // must be refused.
        Assert.Contains("not clickable: UI_GiftBoxView/BackButton", screen);
        Assert.Equal("Cat 2", GameRun.Shown(screen, "Canvas/UI_NotificationView/text_EmployeeName_GetNewEmployee"));
        // The worker icon must be active while the cat works in building 1.
        Assert.DoesNotContain("inactive: " + Main + "/Btn_Building_01/WorkPeople1", screen);
        // messages[0] is the full grid; the rest are the full building, the ad, the sale of the
        // level-1 cat for nothing, and the archive gift.
        Assert.Equal(new[] { "This building is full", "Double speed is on for 10 minutes!", "Cat sold for gold: 0", "Collect 7 cats to claim this gift" }, messages.Skip(1));

        long shown = long.Parse(GameRun.Shown(screen, Main + "/go_Mask_01/text_MoneyText_Gather_01"));
        string[] money = Lines(screen, Main + "/text_MoneyText_All: ");
        Assert.True(shown >= 12, "coins in building 1 after 5 s: " + shown);
        // Money is 120K before collecting and gains exactly the shown coins. With shown = 12 the
        // second line must read 120.012K.
        Assert.Equal(new[] { "120K", (120000 + shown) / 1000.0 + "K" }, money);
        string[] building = Lines(screen, Main + "/text_MoneyTexts_0: ");
        int before = int.Parse(building[0]), after = int.Parse(building[1]);
        // At normal speed five seconds gave at least 12 coins, so more than 16 in four seconds
        // shows the speed-up at work.
        Assert.True(after - before > 16, "coins in 4 s at double speed: " + (after - before));
        // Both LevelText1 lines were shown before any building was built, so both read 0.
        Assert.Equal("0", GameRun.Shown(screen, "Canvas/UI_OfficeView/buildingItem_01/LevelText1"));
        Assert.Equal("0", GameRun.Shown(screen, "Canvas/UI_OfficeView/buildingItem_02/LevelText1"));

        JObject save = run.Save;
        Assert.Equal(2, (int)save["MaxEmployeeLevel"]);
        // Player Level 2 with Exp 0 after the one merge.
        Assert.Equal(new[] { 2, 0 }, new[] { (int)save["Level"], (int)save["Exp"] });
        // Slot 0 holds the level-2 cat, and slot 1 is empty after the sale.
        Assert.Equal(new[] { 2, 0 }, new[] { Level(save, 0), Level(save, 1) });
        // 15 hire taps count (not the one on a full grid); one build, one merge, one collect
        Assert.Equal(new[] { 15, 1, 1, 1 }, save["TaskList"].Select(t => (int)t));
        Assert.Equal(new[] { 1, 1 }, save["AchievementList"].Take(2).Select(t => (int)t));
        // Building 1 is at level 1 after BuildFirstBuilding.
        Assert.Equal(1, (int)save["Buildings"]["0"]["buildingLv"]);
    }

    /// <summary>
    /// Starts from a prepared save with a level-2 cat in building 1 and 500K waiting there, then
    /// reads both money fields before and after a 15-second wait.
    /// </summary>
    [Fact]
    public void AWalkingCatCarriesBuildingOnesCoinsToTheMoney()
    {
        // 2 级猫在建筑1工作，建筑1里攒了 500K
        var run = MapTests.Prepared(s =>
        {
            MapTests.WorksInBuildingOne(s, 1);
            s["MoneyCollectionList"][0] = MapTests.Num(500000);
        });
        string[] shows = { "show " + Main + "/text_MoneyTexts_0", "show " + Main + "/text_MoneyText_All" };
        string screen = run.Play(shows.Append("wait 15").Concat(shows).ToArray());

        // 走到路上的触发器：金币动画把建筑1的钱全部搬进总金币
        string[] building = Lines(screen, Main + "/text_MoneyTexts_0: ");
        Assert.StartsWith("500", building[0]);
        // Building 1's money drops from about 500K to at most 20.
        Assert.InRange(long.Parse(building[1]), 0, 20);
        // The total gains the carried 500K: 1.12M + 0.5M = 1.62M.
        Assert.Equal(new[] { "1.12M", "1.62M" }, Lines(screen, Main + "/text_MoneyText_All: "));
    }

    /// <summary>
    /// Merging to a new highest level adds a grid slot, and reaching level 3 plays that cat's
    /// story.
    /// </summary>
    [Fact]
    public void MergingUpAddsASlotAndANewHighestCatPlaysItsStory()
    {
        var run = new GameRun();
        var commands = new List<string>();
        commands.AddRange(Hire(10));
        commands.AddRange(BuildFirstBuilding);
        commands.Add("drag " + Grids + "0 " + Grids + "1");
        commands.AddRange(OpenGiftBox);
        commands.Add("show " + Main + "/Text_Lv");                         // 合成两只1级猫得20经验，升到2级
        commands.AddRange(Hire(10));                                    // the new third slot and the freed one
        // Merges the two new level-1 cats in slots 0 and 2 into a level-2 cat in slot 2.
        commands.Add("drag " + Grids + "0 " + Grids + "2");
        commands.Add("drag " + Grids + "1 " + Main + "/Btn_Building_01");
        commands.Add("drag " + Grids + "2 " + Grids + "1");             // onto a working cat: no merge
        commands.Add("show " + Message);
        // Takes the level-2 cat in slot 1 off work, so the next drag can merge onto it.
        commands.Add("click " + Grids + "1");
        // Level 2 onto level 2 makes level 3 in slot 1, a new highest level, so a gift box and
        // then a story follow.
        commands.Add("drag " + Grids + "2 " + Grids + "1");
        commands.AddRange(OpenGiftBox);
        commands.Add("wait 0.5");
        commands.Add("show UI_StoryView");
        commands.Add("click UI_StoryView/btn_PanelCont");
        commands.Add("show UI_StoryView");
        commands.Add("click UI_StoryView/btn_PanelCont");
        commands.Add("click UI_StoryView/btn_PanelCont");
        commands.Add("show UI_StoryView");
        commands.Add("click UI_StoryView/btn_OptionA");
        commands.Add("wait 1");
        commands.Add("show UI_StoryView");
        string screen = run.Play(commands.ToArray());

        // Merging two level-1 cats gives 20 experience, enough for player level 2.
        Assert.Equal("2", GameRun.Shown(screen, Main + "/Text_Lv"));
        Assert.Equal("Working cats cannot be moved", GameRun.Shown(screen, Message));
        Assert.Equal(new[] { "Cat 2", "Cat 3" }, Lines(screen, "Canvas/UI_NotificationView/text_EmployeeName_GetNewEmployee: "));
        string[] lines = Lines(screen, "Canvas/UI_StoryView/Line: ");
        Assert.Equal(new[] { "Hello! I am the new cat.", "Welcome aboard! There is plenty of work here.", "Go for it!" }, lines);
        // The speaker text ends in a full-width colon.
        Assert.Equal("Cat 3：", GameRun.Shown(screen, "Canvas/UI_StoryView/Speaker"));
        Assert.Equal("Start working", GameRun.Shown(screen, "Canvas/UI_StoryView/text_OptionA"));
        // Option A closes the story, so the last line printed is the story view going inactive.
        Assert.EndsWith("inactive: UI_StoryView", screen.TrimEnd());

        JObject save = run.Save;
        Assert.Equal(3, (int)save["MaxEmployeeLevel"]);
        Assert.Equal(0, (int)save["StoryIdx"]);
        // Only slot 1 holds a cat, the level-3 one; slots 0 and 2 were merged away.
        Assert.Equal(new[] { 0, 3, 0 }, new[] { Level(save, 0), Level(save, 1), Level(save, 2) });
        Assert.Equal(new[] { 2, 3 }, save["AchievementList"].Take(2).Select(t => (int)t));
    }

    [Fact]
    public void CatShopSellsAtARisingPriceAndTheArchiveShowsTheCatsReached()
    {
        var run = new GameRun();
        // An empty Play only creates the save file that is edited below.
        run.Play();
        // 已合成到7级猫、只剩600金币的存档
        string path = Path.Combine(run.DataDir, "Data", "Save");
        JObject save = run.Save;
        save["MaxEmployeeLevel"] = 7;
        // Money is written in the save's units and numbers form; here it is 600 gold.
        save["Money"] = JObject.Parse("{'units':0,'numbers':[600]}");
        File.WriteAllText(path, save.ToString());

        var commands = new List<string>(Hire(5));                      // above level 5 hiring costs the level-2 cat's 210
        commands.Add("show " + Main + "/text_MoneyText_All");
        commands.Add("click " + Main + "/btn_Buy");
        commands.Add("wait 0.5");
        // Rows 0, 3 and 7 are Cat 1, Cat 4 and Cat 8.
        foreach (int row in new[] { 0, 3, 7 })
        {
            commands.Add("show " + Shop.Replace("employeeItem(Clone)", "#" + row));
        }
        commands.Add("click UI_BuyView/layoutForEmployeeItem/#0/Btn_Purchase");
        commands.Add("show " + Message);
        commands.Add("show " + Main + "/text_MoneyText_All");
        commands.Add("wait 0.5");
        // The grid is full after the first purchase, so this buy is refused.
        commands.Add("click UI_BuyView/layoutForEmployeeItem/#0/Btn_Purchase");
        commands.Add("show " + Message);
        commands.Add("click " + Main + "/btn_Hire");
        commands.Add("click " + Main + "/btn_Money");
        commands.Add("show " + Message);
        // Selling the bought Cat 1 frees slot 1 for the next purchase.
        commands.Add("drag " + Grids + "1 " + Main + "/Button");
        commands.Add("show UI_BuyView/layoutForEmployeeItem/#0/Btn_Purchase");
        commands.Add("click UI_BuyView/layoutForEmployeeItem/#0/Btn_Purchase");
        commands.Add("show " + Main + "/text_MoneyText_All");
        commands.Add("drag " + Grids + "1 " + Main + "/Button");
        commands.Add("wait 0.5");
        commands.Add("show UI_BuyView/layoutForEmployeeItem/#1/Btn_Purchase");
        // Cat 2 costs 224 and only 169 gold is left, so this buy is refused.
        commands.Add("click UI_BuyView/layoutForEmployeeItem/#1/Btn_Purchase");
        commands.Add("show " + Message);
        // The ad buys Cat 2 for free into the freed slot.
        commands.Add("click UI_BuyView/layoutForEmployeeItem/#1/Btn_Ad");
        commands.Add("show " + Message);
        commands.Add("click UI_BuyView/btn_Back");
        commands.Add("wait 1");
        commands.Add("click " + Main + "/btn_Archives");
        commands.Add("wait 0.5");
        commands.Add("show UI_ArchiveView/ArchiveGrids_6");
        commands.Add("show UI_ArchiveView/ArchiveGrids_7");
        commands.Add("click UI_ArchiveView/btn_Gift");
        commands.Add("show " + Message);
        commands.Add("show " + Main + "/text_MoneyText_All");
        // Money trace: 600 − 210 for the hire = 390, − 107 for Cat 1 = 283, − 114 for Cat 1 again
        // = 169. The archive gift then makes it 8.888B.
        string screen = run.Play(commands.ToArray());

        // 每种猫按自己的系数涨价（买一次 +0.07），显示的价格就是扣的钱
        Assert.Equal(new[] { "390", "283", "169", "8.888B" }, Lines(screen, Main + "/text_MoneyText_All: "));
        string[] rows = Lines(screen, Shop + "/");
        Assert.Equal(new[]
        {
            "LevelText: 1", "Btn_Purchase/CanLevelUP/CanLevelUP_1: 107", "EmployeeName: Cat 1",  // level 1 <= 7 - 4: on sale
            "Btn_Purchase: [button]", "EmployeeName: Cat 4",                                   // reached, not yet on sale
            "Btn_Purchase: [button]", "EmployeeName: ???",                                     // not reached
            "Btn_Purchase/CanLevelUP/CanLevelUP_1: 114",                                       // dearer after one purchase
            "Btn_Purchase/NeedMoneyLevelUP/NeedMoneyLevelUP_1: 224",                           // Cat 2 only at its own 1.07: 169 gold is too little
        }, rows);
        // The gift message is expected to carry a full-width colon before the amount.
        Assert.Equal(new[] { "Bought: Cat 1", "No free space. Merge some cats first", "Not enough gold", "Not enough gold", "Ad reward cat: Cat 2", "Gold received ：8.888B" },
            Lines(screen, Message + ": "));
        Assert.Contains("not interactable: " + Main + "/btn_Hire", screen);
        // The seventh cat was reached, so nothing is printed under ArchiveGrids_6. The eighth was
        // not, so ArchiveGrids_7 shows the ??? item.
        Assert.DoesNotContain("ArchiveGrids_6/", screen);
        Assert.Contains("Canvas/UI_ArchiveView/ArchiveGrids_7/NothaveEmployeeItem(Clone)/Text: ???", screen);

        save = run.Save;
        // Two purchases of Cat 1 leave its saved factor at 1.14.
        Assert.Equal(1.14, (double)save["catPurchasePrice"]["1"], 3);
        Assert.Equal(100, MapTests.Val(save["EmployeeDatas"][0]["Price"]));      // the table price stays
        // Slot 0 holds the hired level-2 cat, and slot 1 the ad reward Cat 2 after both bought Cat
        // 1s were sold.
        Assert.Equal(new[] { 2, 2 }, new[] { Level(save, 0), Level(save, 1) });
    }
}
