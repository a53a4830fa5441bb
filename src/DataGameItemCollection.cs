/*
 * An asset holding a list of item-and-count entries, readable by index, that adds amounts to
 * entries by item name.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "JaltaRen/Rewards/Create GameItem Collection")]
public class DataGameItemCollection : ScriptableObject
{
    [SerializeField] public List<StructGameItem> itemsCollection = new List<StructGameItem>();

    public StructGameItem this[int index] => itemsCollection[index];

    public void AddItem(string itemName, int amount)
    {
        foreach (var item in itemsCollection)
        {
            // Every entry whose name matches is increased, and an unknown name changes nothing;
            // StructGameItem is a class, so the change lands in the list entry itself.
            if (itemName == item.itemData.name)
            {
                item.amount += amount;
            }
        }
    }
}

[System.Serializable]
public class StructGameItem
{
    public DataGameItem itemData;
    public int amount;
}
