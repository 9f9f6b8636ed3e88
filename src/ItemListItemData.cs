/*
 * Cell data for one equip item: its position in the list and its EquipItemData.
 */
using UnityEngine;

public class ItemListItemData : IReuseCellData
{
    #region 외부 참조용 코드.
    public int m_Index;
    public int Index
    {
        get { return m_Index; }
        set { m_Index = value; }
    }

    public EquipItemData ItemData { get; set; }
    #endregion
}
