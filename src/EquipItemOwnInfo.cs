/*
 * A set of owned item ids. Adding an id twice or removing a missing one has no effect, and
 * GetItemList returns a new list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class EquipItemOwnInfo
{
    public HashSet<string> Item = new HashSet<string>();

    public void AddItem(string item)
    {
        Item.Add(item);
    }

    public void RemoveItem(string item)
    {
        Item.Remove(item);
    }
    
    public bool HasItem(string item)
    {
        return Item.Contains(item);
    }

    public List<string> GetItemList()
    {
        return Item.ToList();
    }
}
