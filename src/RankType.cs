/// <summary>
/// 排名状态：Ready开始新一轮，Ona倒计时中
/// </summary>
public enum RankType
{
    Ready,
    Ona
}
