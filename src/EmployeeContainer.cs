/*
 * Holds the employee, if any, for one grid slot, along with its working flag, building slot and
 * the index and id that BuildingListener.Working records; HasData is simply whether EpyData is
 * set.
 */
using System;

public class EmployeeContainer
{
    public int index;
    public string id;
    [NonSerialized]
    public Grid Grid;

    public bool HasData
    {
        get
        {
            return EpyData != null;
        }
    }

    public EmployeeData EpyData { get; set; }

    public bool IsWorking { get; set; }

    public int BuildingIndex { get; set; }

    public void Clear()
    {
        EpyData = null;
    }

    public void SetData(EmployeeData data)
    {
        EpyData = data;
    }

}
