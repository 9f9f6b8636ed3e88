/*
 * One equip item definition, built from a spreadsheet row by DataManager.
 */
using UnityEngine;

public class EquipItemData
{
    public string Id;
    public string Name;
    public int PriceCoin;

    public EquipType Type;

    public enum EquipType
    {
        POINT, KNOT
    }
}
