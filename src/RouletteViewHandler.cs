/*
 * Keeps the component cast as the roulette view; Start, Update and the back handler do nothing.
 */
using UnityEngine;

public class RouletteViewHandler : UIHandler
{
    public UIRouletteView View;

    public RouletteViewHandler(UIBase component) : base(component)
    {
        View = (UIRouletteView)component;
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnClickBack()
    {
        
    }
}
