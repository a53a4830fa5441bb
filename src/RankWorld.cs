/// <summary>
/// 竞技场倒计时状态：小于等于0时倒计时中（UIPvpRankView.RankWorldTime），Ready结束
/// </summary>
public enum RankWorld
{
    Ona = 0,
    Ready = 1
}
