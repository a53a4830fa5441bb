/*
 * A reward item asset with a name, tag, sprite and string-to-string attribute map. The constructor
 * and UpdateRewardItem both set only the name and sprite. CreateRewardItem builds an instance
 * through that constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(menuName = "JaltaRen/Rewards/Create Game Item")]
public class DataGameItem : ScriptableObject
{
    public string name;
    public string tag;
    public Sprite sprite;

    [SerializeField]public Dictionary<string, string> attributes;

    public DataGameItem(string name, Sprite sprite, int amount)
    {
        this.name = name;
        this.sprite = sprite;
    }

    public void UpdateRewardItem(DataGameItem item, string name, Sprite sprite, int amount)
    {
        

        this.name = name;
        this.sprite = sprite;
    }

    public static void CreateRewardItem(string name, Sprite sprite, int amount)
    {
        DataGameItem newReward = new DataGameItem(name, sprite, amount);
    }

    public static void CheckOutItem(int id, float amount, float multiplier)
    {
    }
}
