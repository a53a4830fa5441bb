/*
 * Holds a reward's item type and amount. The amount defaults to 100, and all three methods are
 * empty.
 */
using UnityEngine;


public class MiscRewardItem : MonoBehaviour
{
    // item type
    public uint itemType;

    public int itemAmount = 100;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void RefreshDisplay()
    {

    }
}
