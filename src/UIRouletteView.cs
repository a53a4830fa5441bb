/// <summary>
/// 转盘界面脚本
/// </summary>
public class UIRouletteView : UIBase
{
}
