using UnityEngine;

/// <summary>
/// 消息框界面脚本
/// </summary>
public class UIMessageView : UIBase
{
    public Transform MessagePanel;
}
