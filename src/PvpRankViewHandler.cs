/*
 * Stores the component cast as the rank view; other members have empty bodies.
 */
using UnityEngine;

public class PvpRankViewHandler : UIHandler
{
    public UIPvpRankView View;

    public PvpRankViewHandler(UIBase component) : base(component)
    {
        View = (UIPvpRankView)component;
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
