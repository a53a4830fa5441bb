/*
 * Holds one building's state: level, sprite and name, gold cap, work flags, employee counts and
 * the lists of employees placed in it. The constructor fills every field, so the lists on a new
 * instance are empty rather than null.
 */
using System.Collections.Generic;

public class BuildingData : DataModel
{
    /// <summary>
    /// The three lists are filled by code elsewhere; the constructor only creates them empty.
    /// </summary>
    public List<EmployeeData> employeeInBuildingList;
    //员工数据在数据库里形象的index
    public List<int> indexList;

    public List<string> idList;

    /// <summary>
    /// //建筑物数据对应的存储建筑物值的下标(从0开始)
    /// </summary>
    public int index { get; set; }

    /// <summary>
    /// 建筑物数据的图片名称
    /// </summary>
    public string buildingSprite { get; set; }

    /// <summary>
    /// //现在有的建筑Lv
    /// </summary>
    public int buildingLv { get; set; }

    /// <summary>
    //建筑物名称
    /// </summary>
    public string buildingName { get; set; }

    /// <summary>
    /// 建筑物的金币停滞最大值
    /// </summary>
    public Number maxGoldNum { get; set; }

    public bool IsWork { get; set; }

    public bool IsFinishWork { get; set; }

    /// <summary>
    /// 工作的员工数量
    /// </summary>
    public int EmployeeCount { get; set; }

    //员工最大能容纳
    public int EmployeeMaxCount { get; set; }

    // Simple::Begin
    public BuildingData()
    {
        // index starts at -1 rather than 0, and maxGoldNum starts at Number.Zero.
        index = -1;
        buildingLv = 0;
        IsWork = false;
        IsFinishWork = false;
        EmployeeCount = 0;
        EmployeeMaxCount = 0;
        maxGoldNum = Number.Zero;
        employeeInBuildingList = new List<EmployeeData>();
        indexList = new List<int>();
        idList = new List<string>();
    }

    public override T Copy<T>()
    {
        // Each list is a new List holding the same elements, so adding or removing entries on one
        // side leaves the other unchanged, but EmployeeData objects are shared. maxGoldNum +
        // Number.Zero produces the copy's value through Number's addition.
        return new BuildingData { IsWork = this.IsWork, IsFinishWork = this.IsFinishWork, EmployeeCount = this.EmployeeCount,employeeInBuildingList = new List<EmployeeData>(this.employeeInBuildingList), buildingLv = this.buildingLv,
            indexList = new List<int>(this.indexList), idList = new List<string>(this.idList), index = this.index, buildingSprite = this.buildingSprite, buildingName = this.buildingName, maxGoldNum = this.maxGoldNum + Number.Zero, EmployeeMaxCount = this.EmployeeMaxCount } as T;
    }
    // Simple::End
}
