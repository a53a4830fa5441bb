/*
 * Task entry with per-language descriptions, a Number reward and a target count that defaults to
 * 3.
 */
using System;

public class TaskData : DataModel
{
    public int Index { get; set; }
    public String[] TaskDes { get; set; }
    public Number Reward { get; set; }
    public int Num { get; set; }

    public TaskData()
    {
        Index = 1;
        Reward = new Number("0");
        Num = 3;
    }

    public override T Copy<T>()
    {
        // Reward is rebuilt from its string form so the copy owns a separate Number, while TaskDes
        // stays shared.
        return new TaskData {Index = Index, TaskDes = TaskDes, Reward = new Number(Reward.ToString()), Num = Num} as T;
    }
}
