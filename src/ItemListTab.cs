/*
 * Fills the point and knot item grids with one cell per EquipItemData from DataManager, and
 * redraws both grids when the equip state changes.
 */
using UnityEngine;

public class ItemListTab : MonoBehaviour
{
    public UIReuseGrid PointList;
    public UIReuseGrid KnotList;

    public void Init()
    {
        InitEquipItemList(SimpleSingleton<DataManager>.Instance.GetPointItemDataList(), PointList);
        InitEquipItemList(SimpleSingleton<DataManager>.Instance.GetKnotItemDataList(), KnotList);
    }

    /// <summary>
    /// Redraws the existing cells without adding any, so purchase or equip changes show up.
    /// </summary>
    public void UpdateList()
    {
        PointList.UpdateAllCellData();
        KnotList.UpdateAllCellData();
    }

    private void InitEquipItemList(System.Collections.Generic.List<EquipItemData> dataList, UIReuseGrid scrollList)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            ItemListItemData data = new ItemListItemData();
            // Index is the item's position in the source list.
            data.Index = i;
            data.ItemData = dataList[i];

            scrollList.AddItem(data, false);
        }

        scrollList.UpdateAllCellData();
    }
}
