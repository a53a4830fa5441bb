/*
 * Runs the game's own Number, DataManager, data tables and IOHelper in-process. Number tests cover
 * text, arithmetic and comparison. CSV tests cover quoted cells and a temporary table, and other
 * tests cover table row counts and language columns, and a save written and read back. The "Rules"
 * collection runs these classes one at a time, because the tables and the save use shared engine
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// The tables and the save touch the engine's static state (Resources cache, scene roots): run alone.
[CollectionDefinition("Rules", DisableParallelization = true)]
public class RulesCollection { }

/// <summary>
/// The rules the start rests on: Number arithmetic and text, the CSV reader, the tables, the save.
/// </summary>
[Collection("Rules")]
public class RuleTests
{
    [Fact]
    public void NumberArithmeticAndText()
    {
        // 解析与显示：三位一组，单位名，小数最多三位
        Assert.Equal("1.5K", new Number("1.5 K").ToString());
        Assert.Equal("10M", new Number("10 M").ToString());
        // 1050 is shown as 1.05K, with the trailing zero of the group dropped.
        Assert.Equal("1.05K", new Number("1050").ToString());
        Assert.Equal("0", Number.Zero.ToString());
        // 加减：进位、借位，不够减为 0
        Assert.Equal("1.12M", (new Number("20000 N") + new Number("1100000")).ToString());
        Assert.Equal("999", (new Number("1000") - new Number("1")).ToString());
        Assert.True(new Number("1") - new Number("2") == Number.Zero);
        // 乘除：组内超过 65535、进位超过 1000 都不丢
        Assert.Equal("230.4K", (new Number("64") * 3600).ToString());
        // 20 × 88875 = 1,777,500 is shown as 1.777M, so the fourth decimal is cut, not rounded.
        Assert.Equal("1.777M", (new Number("20") * 88875).ToString());
        // 999999 × 3600 = 3,599,996,400 shows as 3.599B, again cut at three decimals.
        Assert.Equal("3.599B", (new Number("999999") * 3600).ToString());
        Assert.Equal("1.799K", (new Number("1999") * 0.9f).ToString());
        Assert.Equal("250", (new Number("1000") / 4).ToString());
        // 乘小数：高组的小数部分落到低一组；除得高几组为 0 时单位跟着降
        Assert.Equal("7.5K", (new Number("5000") * 1.5f).ToString());
        // The quotient is below 1, so every group is 0 and the value equals Zero, units included.
        Assert.True(new Number("1000000") / 10000000 == Number.Zero);
        // 比较：先比单位再逐组比
        Assert.True(new Number("1000") > new Number("999"));
        Assert.True(new Number("1001") >= new Number("1000"));
        Assert.True(new Number("1000") <= new Number("1000"));
        Assert.False(new Number("2000") < new Number("1999"));
    }

    [Fact]
    public void CsvKeepsQuotedCommasAndNewlinesInOneCell()
    {
        var data = new DataManager();
        // The trailing comma gives a null fourth cell, and a doubled quote inside quotes becomes
        // one quote.
        Assert.Equal(new[] { "a", "b,c", "x\"y", null }, data.CsvSplit("a,\"b,c\",\"x\"\"y\",", 4));
        // Without a count the text is split into rows, but a newline inside quotes stays in its
        // cell. The final newline adds no empty row.
        string[] rows = data.CsvSplit("h,t\na,\"x\ny\"\nb,c\n");
        Assert.Equal(new[] { "h,t", "a,\"x\ny\"", "b,c" }, rows);
        Assert.Equal(new[] { "a", "x\ny" }, data.CsvSplit(rows[1], 2));
        // 最后一行没有换行也读；字符串数组列的空格子是一个空元素
        string table = Path.Combine(AppContext.BaseDirectory, "Resources", "Datas", "Textual", nameof(CsvRow) + ".csv");
        // CreateData finds the table by the row type's name, so a file named after CsvRow is
        // written beside the real tables and deleted once read.
        File.WriteAllText(table, "Id,Name\na,\nb,x;y");
        var list = new List<CsvRow>();
        data.CreateData(list);
        File.Delete(table);
        // "a," gives Name a single empty string, and "x;y" is split on ';' into two entries.
        Assert.Equal(new[] { new[] { "" }, new[] { "x", "y" } }, list.Select(r => r.Name));
    }

    public class CsvRow : DataModel
    {
        public string Id { get; set; }
        public string[] Name { get; set; }
        public override T Copy<T>() { return null; }
    }

    [Fact]
    public void CopiedCatKeepsItsNumbersAndNames()
    {
        var cat = new EmployeeData { Name = new[] { "Cat 2" } };
        var copy = cat.Copy<EmployeeData>();
        // The default price of 50000 survives Copy.
        Assert.True(copy.Price == new Number("50000"));
        Assert.Equal(cat.Name, copy.Name);
    }

    [Fact]
    public void TablesLoadWithSixLanguages()
    {
        var data = new DataManager();
        // Picks the CreateData overload whose first parameter is a List<>, then closes it over
        // each table's row type below.
        MethodInfo create = typeof(DataManager).GetMethods().First(m => m.Name == "CreateData" && m.GetParameters()[0].ParameterType.GetGenericTypeDefinition() == typeof(List<>));
        // These are minimum row counts; each table may have more.
        var counts = new Dictionary<Type, int>
        {
            { typeof(EmployeeData), 124 }, { typeof(LevelData), 100 }, { typeof(AchievementData), 16 }, { typeof(TaskData), 4 },
            { typeof(BuffData), 5 }, { typeof(CelebrationData), 4 }, { typeof(StoryData), 6 }, { typeof(PvpNameData), 125 },
            { typeof(CodeStringData), 43 }, { typeof(ViewStringData), 8 },
        };
        foreach (var table in counts)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(table.Key));
            create.MakeGenericMethod(table.Key).Invoke(data, new object[] { list });
            Assert.True(list.Count >= table.Value, table.Key.Name);
            // Every string[] column must hold six entries, one per language.
            foreach (PropertyInfo p in table.Key.GetProperties().Where(p => p.PropertyType == typeof(string[])))
            {
                foreach (object row in list)
                {
                    Assert.Equal(6, ((string[])p.GetValue(row)).Length);
                }
            }
        }
    }

    [Fact]
    public void SaveRoundTrip()
    {
        string file = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid().ToString("N"));
        // Reading a file that does not exist returns null.
        Assert.Null(IOHelper.GetData(file, typeof(SaveData)));

        SaveData saved = SaveData.GetDefaultSaveData();
        saved.Money = saved.Money + new Number("1100000");
        saved.Employees[1].SetData(new EmployeeData { Level = 3, Reward = new Number("8") });
        saved.Buildings[2].buildingLv = 2;
        saved.IsOne = true;
        IOHelper.SetData(file, saved);

        var back = (SaveData)IOHelper.GetData(file, typeof(SaveData));
        File.Delete(file);
        Assert.Equal("1.12M", back.Money.ToString());
        Assert.Equal(saved.LeftTime, back.LeftTime);
        Assert.True(back.IsOne);
        Assert.True(back.FirstGame);
        // Slot 0 was never given a cat, so it must still have none after the read.
        Assert.False(back.Employees[0].HasData);
        Assert.Equal(3, back.Employees[1].EpyData.Level);
        Assert.True(back.Employees[1].EpyData.Reward == new Number("8"));
        Assert.Equal(2, back.Buildings[2].buildingLv);
        // Unedited defaults, such as building 4's sprite path, must survive the round trip.
        Assert.Equal("Sprites/building//build05", back.Buildings[4].buildingSprite);
        Assert.Equal(7, back.HasGetDailyGold.Count);
        Assert.Equal(RankType.Ready, back.rankType);
        Assert.Equal(-1, back.StoryIdx);
    }
}
