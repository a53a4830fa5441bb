/*
 * Loads game tables from CSV text assets into static lists, then links saved employees to the
 * buildings that hold them. Each table is read from Resources at Datas/Textual/<type name>. Its
 * first row gives column names, and each later row becomes one object whose public properties are
 * filled by reflection from columns of the same name. LoadData splits the text with the two
 * CsvSplit overloads, which keep quoted newlines and commas inside a cell. The linking step runs
 * only after every table has loaded.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using UnityEngine;

public class DataManager: MonoSingleton<DataManager>
{

    public static List<EmployeeData> EmployeeDatas { get; set; }
    public static List<LevelData> LevelDatas { get; set; }
    public static List<AchievementData> AchievementDatas { get; set; }
    public static List<TaskData> TaskDatas { get; set; }
    public static List<BuffData> BuffDatas { get; set; }
    public static List<CelebrationData> CelebrationDatas { get; set; }
    public static List<StoryData> StoryDatas { get; set; }
    public static List<PvpNameData> PvpNameDatas { get; set; }
    public static List<CodeStringData> CodeStringDatas { get; set; }
    public static List<ViewStringData> ViewStringDatas { get; set; }

    void Awake()
    {
        base.Awake();
        // The lists are static and recreated here, so each Awake reloads every table from scratch.
        EmployeeDatas = new List<EmployeeData>();
        LevelDatas = new List<LevelData>();
        AchievementDatas = new List<AchievementData>();
        TaskDatas = new List<TaskData>();
        BuffDatas = new List<BuffData>();
        CelebrationDatas = new List<CelebrationData>();
        StoryDatas = new List<StoryData>();
        PvpNameDatas = new List<PvpNameData>();
        CodeStringDatas = new List<CodeStringData>();
        ViewStringDatas = new List<ViewStringData>();

        // The type name picks the file; for example, EmployeeData reads
        // Datas/Textual/EmployeeData.
        CreateData<EmployeeData>(EmployeeDatas);
        CreateData<LevelData>(LevelDatas);
        CreateData<AchievementData>(AchievementDatas);
        CreateData<TaskData>(TaskDatas);
        CreateData<BuffData>(BuffDatas);
        CreateData<CelebrationData>(CelebrationDatas);
        CreateData<StoryData>(StoryDatas);
        CreateData<PvpNameData>(PvpNameDatas);
        CreateData<CodeStringData>(CodeStringDatas);        
        CreateData<ViewStringData>(ViewStringDatas);

        
        // For each saved employee, scans the first five buildings' parallel lists. A slot matches
        // when both its index and its id equal the employee's.
        for (int i = 0; i < SaveData.Instance.Employees.Count; ++i)
        {
            for (int j = 0; j < GameDefines.DEFAULT_BUILDINGS_COUNT; ++j)
            {
                for (int k = 0; k < SaveData.Instance.Buildings[j].indexList.Count; ++k)
                {
                    if (SaveData.Instance.Employees[i].index == SaveData.Instance.Buildings[j].indexList[k]
                        && SaveData.Instance.Employees[i].id == SaveData.Instance.Buildings[j].idList[k])
                    {
                        // index is 1-based, so index 3 takes entry 2 of SaveData's EmployeeDatas,
                        // not this class's list. The same object goes to the employee and to the
                        // building slot.
                        SaveData.Instance.Employees[i].EpyData = SaveData.Instance.EmployeeDatas[SaveData.Instance.Employees[i].index - 1];
                        SaveData.Instance.Buildings[j].employeeInBuildingList[k] = SaveData.Instance.EmployeeDatas[SaveData.Instance.Employees[i].index - 1];
                        Debug.Log(SaveData.Instance.EmployeeDatas[SaveData.Instance.Employees[i].index - 1].Reward.ToString());
                        Debug.Log(k);
                    }
                }
            }

        }
    }


    /// <summary>
    /// Builds one T per row with its parameterless constructor. Properties without a matching
    /// column keep their defaults, and extra columns are ignored.
    /// </summary>
    public void CreateData<T>(List<T>list) where T : DataModel
    {
        string key = typeof(T).Name;

        var dic = LoadData(key);
        foreach (var item in dic.Values)
        {
            T data = Activator.CreateInstance(typeof(T)) as T;
            var info = typeof(T).GetProperties();
            foreach (var prop in info)
            {
                if (item.ContainsKey(prop.Name))
                {
                    if(prop.PropertyType == typeof(Number))
                    {
                        prop.SetValue(data, new Number(item[prop.Name]), null);
                    }
                    else if (prop.PropertyType == typeof(string[]))
                    {
                        // A cell "a;b;c" becomes {"a","b","c"}, and an empty cell (null from the
                        // splitter) gives one empty element.
                        prop.SetValue(data, Convert.ChangeType((item[prop.Name] ?? "").Split(';'), prop.PropertyType), null);
                    }
                    else if (prop.PropertyType == typeof(string[][]))
                    {
                        // Two levels: "a|b;c" becomes {{"a","b"},{"c"}}.
                        var aArr = (item[prop.Name] ?? "").Split(';');
                        string[][] arr2 = new string[aArr.Length][];
                        for (int i = 0; i < aArr.Length; ++i)
                        {
                            arr2[i] = aArr[i].Split('|');

                        }
                        prop.SetValue(data, Convert.ChangeType(arr2, prop.PropertyType), null);
                    }
                    else
                    {
                        // Types such as int, float and bool are parsed from the cell text, and a
                        // value that doesn't parse throws and stops the load.
                        prop.SetValue(data, Convert.ChangeType(item[prop.Name], prop.PropertyType), null);
                    }
                }
            }
            list.Add(data);
        }
    }

    /// <summary>
    /// Keys each object by its row's first cell. Unlike the list overload, it sets every public
    /// property, so a property with no column throws KeyNotFoundException. Number and array
    /// properties also go through Convert.ChangeType here.
    /// </summary>
    public void CreateData<T>(Dictionary<string,T> dic) where T : DataModel
    {
        string key = typeof(T).Name;

        var table = LoadData(key);
        foreach (var item in table)
        {
            T data = Activator.CreateInstance(typeof(T)) as T;
            var info = typeof(T).GetProperties();
            foreach (var prop in info)
            {
                prop.SetValue(data, Convert.ChangeType(item.Value[prop.Name], prop.PropertyType), null);
            }
            dic.Add(item.Key, data);
        }
    }


    public Dictionary<string,Dictionary<string,string>> LoadData(string name)
    {

        Dictionary<string, Dictionary<string, string>> dic = new Dictionary<string, Dictionary<string, string>>();
        var text = Resources.Load<TextAsset>("Datas/Textual/" + name).text;
        // Removing \r first lets CRLF files split on \n alone and keeps \r out of the last cell.
        text = text.Replace("\r", "");
        var rows = CsvSplit(text);
        var propNames = rows[0].Split(',');

        for (int i = 1; i < rows.Length; ++i)
        {
            // Skips empty rows left by consecutive newlines.
            if (string.IsNullOrEmpty(rows[i])) { continue; }
            var cells = CsvSplit(rows[i], propNames.Length);
            // The first cell is the row key: a repeated key throws, and an empty first cell stays
            // null, which also throws.
            dic.Add(cells[0],new Dictionary<string,string>());
            for (int j = 0; j < cells.Length; ++j)
            {
                dic[cells[0]].Add(propNames[j], cells[j]);
            }
            
        }
        return dic;
    }

    /// <summary>
    /// Splits text into rows at newlines outside quotes. An odd count of quote characters seen so
    /// far means the position is inside a quoted cell. Quotes are kept for the cell splitter. For
    /// example, a,"x&lt;newline&gt;y"&lt;newline&gt;b&lt;newline&gt; gives the rows
    /// a,"x&lt;newline&gt;y" and b.
    /// </summary>
    public string[] CsvSplit(string text)
    {
        List<string> rows = new List<string>();
        int cnt = 0;
        string row = "";
        for (int i = 0; i < text.Length; ++i)
        {
            string s = text.Substring(i, 1);
            if (s.Equals("\""))
            {
                cnt++;
            }


            // A row is emitted when a newline ends it; text after the last newline is the last row.
            if (s.Equals("\n") && cnt % 2 == 0)
            {
                rows.Add(row);
                row = "";
            }
            else
            {
                row += s;
            }
        }
        if (row != "")
        {
            rows.Add(row);
        }

        string[] sArr = new string[rows.Count];
        for (int i = 0; i < rows.Count; ++i)
        {
            sArr[i] = rows[i];
        }

        return sArr;

    }
    


    /// <summary>
    /// Splits a row into exactly length cells at commas outside quotes. A cell that gets no
    /// characters stays null, and more unquoted commas than length-1 throw
    /// IndexOutOfRangeException.
    /// </summary>
    public string[] CsvSplit(string line,int length)
    {
        string[] ss = new string[length];

        int index = 0;
        int cnt = 0;
        for (int i = 0; i < line.Length; ++i)
        {
            string s = line.Substring(i, 1);
            if (s.Equals("\""))
            {
                cnt++;
            }

            
            if (s.Equals(",") && cnt % 2 == 0)
            {
                index++;
            }
            else
            {
                ss[index] += s;
            }
        }

        for(int i = 0; i < length; ++i)
        {
            string s = ss[i];
            // Null cells pass through unchanged, so CreateData hands that null to the property
            // conversion.
            if (!string.IsNullOrEmpty(s) && s.Substring(0, 1).Equals("\""))
            {
                s = s.Substring(1, s.Length - 2);
            }
            if (s != null)
            {
                s = s.Replace("\"\"", "\"");
            }
            ss[i] = s;
        }

        return ss;


    }
    
}
