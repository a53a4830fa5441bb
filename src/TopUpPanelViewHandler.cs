/*
 * Closes the top-up panel when the view reports a click on its close button.
 */
using UnityEngine;
public class TopUpPanelViewHandler : UIHandler
{
    public UITopUpPanelView View;

    public TopUpPanelViewHandler(UIBase component) : base(component)
    {
        View = (UITopUpPanelView)component;
        View.OnClickClose_GiftPackageView = OnClickClose_GiftPackageView;
    }

    void Start()
    {

    }

    void Update()
    {

    }


    /// <summary>
    /// Calls Close on the view, with no sound and no animation.
    /// </summary>
    public void OnClickClose_GiftPackageView()
    {
        View.Close();
    }
}
