using UnityEngine;
/// <summary>
/// A UIBase view whose Start and Update methods are empty.
/// </summary>
public class UI_PvpRankView : UIBase
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
