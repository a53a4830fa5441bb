/*
 * Ad viewing counts and play statistics kept as plain fields.
 */
using System;
public class RecordAds
{
    //看广告次数
    public int AdsWatchFrequency;
    //看广告完成次数（获得奖励）
    public int AdsFinishWatchFrequency;
    //游戏总时长
    public DateTime GameDuration;
    //持续登录游戏天数
    public int GameDays;
    //总启动次数
    public int NumberOfStarts;
    /// <summary>
    /// NonSerialized keeps the start and exit times out of serialized data.
    /// </summary>
    [NonSerialized]
    //游戏开始时间
    public DateTime GameStartTime;
    [NonSerialized]
    //退出游戏时间
    public DateTime GameLastTime;
}
