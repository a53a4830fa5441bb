/*
 * Casts the component to the profile view and keeps it; no callbacks are wired.
 */
using UnityEngine;

public class ProfileViewHandler : UIHandler
{
    public UIProfileView View;

    public ProfileViewHandler(UIBase component) : base(component)
    {
        View = (UIProfileView)component;
    }

    private void OnClickBack()
    {

    }
}
