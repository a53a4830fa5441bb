/// <summary>
/// 语言选择界面脚本
/// </summary>
public class UILanguageView : UIBase
{
}
