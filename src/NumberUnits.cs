/// <summary>
/// Number的单位，每一级是上一级的1000倍（N为个位，不显示）。
/// 名字里不能有大写N：Number解析时用Contains("N")判断是否带小数，显示时会去掉"N"。
/// </summary>
public enum NumberUnits
{
    N, K, M, B, T,
    aa, ab, ac, ad, ae, af, ag, ah, ai, aj, ak, al, am,
    /// <summary>
    /// The @ escapes the C# keyword, so the member's name is still as.
    /// </summary>
    an, ao, ap, aq, ar, @as, at, au, av, aw, ax, ay, az
}
