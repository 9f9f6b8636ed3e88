/*
 * Keeps the currently equipped point and knot ids, plus a set of owned ids for each category.
 * Equip sets the id without checking ownership, so HasEquipItem is the separate check for that.
 */
using UnityEngine;

[System.Serializable]
public class PlayerEquipInfo
{
    public string CurEquipPoint;
    public string CurEquipKnot;

    public EquipItemOwnInfo OwnPoint;
    public EquipItemOwnInfo OwnKnot;

    public static PlayerEquipInfo GetDefaultInfo()
    {
        var pei = new PlayerEquipInfo();

        // New players both own and have equipped item 00001 in each category.
        pei.CurEquipPoint = "00001";
        pei.CurEquipKnot = "00001";
        pei.OwnPoint = new EquipItemOwnInfo();
        pei.OwnKnot = new EquipItemOwnInfo();
        pei.OwnPoint.AddItem("00001");
        pei.OwnKnot.AddItem("00001");

        return pei;
    }

    public void Equip(EquipItemData.EquipType type, string id)
    {
        switch (type)
        {
            case EquipItemData.EquipType.POINT:
                // This comparison only skips assigning a value that is already set.
                if(CurEquipPoint != id)
                {
                    CurEquipPoint = id;
                }
                break;
            case EquipItemData.EquipType.KNOT:
                if(CurEquipKnot != id)
                {
                    CurEquipKnot = id;
                }
                break;
        }
    }

    public string GetCurEquip(EquipItemData.EquipType type)
    {
        switch (type)
        {
            case EquipItemData.EquipType.POINT:
                return CurEquipPoint;
            case EquipItemData.EquipType.KNOT:
                return CurEquipKnot;
            default:
                // A value other than POINT or KNOT gives an empty id. AddEquipItem ignores such
                // values and HasEquipItem returns false for them.
                return string.Empty;
        }
    }

    public void AddEquipItem(EquipItemData.EquipType type, string id)
    {
        switch (type)
        {
            case EquipItemData.EquipType.POINT:
                OwnPoint.AddItem(id);
                break;

            case EquipItemData.EquipType.KNOT:
                OwnKnot.AddItem(id);
                break;
        }
    }

    public bool HasEquipItem(EquipItemData.EquipType type, string id)
    {
        switch (type)
        {
            case EquipItemData.EquipType.POINT:
                return OwnPoint.HasItem(id);
            case EquipItemData.EquipType.KNOT:
                return OwnKnot.HasItem(id);
        }

        return false;
    }
}
