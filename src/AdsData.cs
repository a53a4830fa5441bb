/*
 * Holds one ad platform's settings: its ID, PlatformType, app id and key, and lists of ad unit ids
 * for rewarded video, interstitial and native ads.
 */
using System.Collections.Generic;
using UnityEngine;
public class AdsData
{
    /// <summary>
    /// 数据ID
    /// </summary>
    public int ID;

    /// <summary>
    /// 平台类型
    /// </summary>
    public PlatformType Type;

    /// <summary>
    /// 平台AppId
    /// </summary>
    public string AppId;

    /// <summary>
    /// 平台AppKey
    /// </summary>
    public string AppKey;

    /// <summary>
    /// 激励视频广告列表
    /// </summary>
    public List<string> RewardVideoAdId = new List<string>();

    /// <summary>
    /// 插屏广告列表
    /// </summary>
    public List<string> IntersititialAdId = new List<string>();

    /// <summary>
    /// 原生广告列表
    /// </summary>
    public List<string> NativeAdId = new List<string>();




    /// <summary>
    /// 输出
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // Prints the ID, platform, app id and key, but only the number of ids in each list; the
        // lists start empty, so Count is readable on a new instance.
        return string.Format("ID:{0} 平台:{1} AppID:{2} AppKey:{3}\n激励视频广告ID数量:{4}-插屏广告ID数量:{5}-原生广告ID数量:{6}", ID, Type, AppId, AppKey, RewardVideoAdId.Count, IntersititialAdId.Count, NativeAdId.Count);
    }
}
