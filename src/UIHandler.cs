/// <summary>
/// Handlers register with UIManager on construction under their type name minus "Handler", so
/// AchievementViewHandler registers as AchievementView.
/// </summary>
public abstract class UIHandler
{
    public UIHandler(UIBase ViewComponent)
    {
        UIManager.Instance.RegisterHandler(ToString().Replace("Handler",""), this);
    }
}
