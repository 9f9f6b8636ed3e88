using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cell per data item, made from CellPrefab under the grid and given its data through UpdateData.
/// </summary>
public class UIReuseGrid : MonoBehaviour
{
    public UIReuseScrollViewCell CellPrefab;

    private List<IReuseCellData> _dataList = new List<IReuseCellData>();
    private List<UIReuseScrollViewCell> _cellList = new List<UIReuseScrollViewCell>();

    public void AddItem(IReuseCellData data, bool isUpdate)
    {
        _dataList.Add(data);

        if (isUpdate)
        {
            UpdateAllCellData();
        }
    }

    public void UpdateAllCellData()
    {
        for (int i = _cellList.Count; i < _dataList.Count; i++)
        {
            UIReuseScrollViewCell cell = Instantiate(CellPrefab);
            cell.transform.SetParent(transform, false);
            _cellList.Add(cell);
        }

        for (int i = 0; i < _dataList.Count; i++)
        {
            _cellList[i].UpdateData(_dataList[i]);
        }
    }
}
