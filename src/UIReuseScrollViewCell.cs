using UnityEngine;


/// <summary>
/// Base type for scroll view cells; subclasses supply Index and fill the cell from given data.
/// </summary>
public abstract class UIReuseScrollViewCell : MonoBehaviour
{
    public virtual int Index
    {
        get
        {
            Debug.LogWarning ("override me");
            return 0;
        }
    }

    public abstract void UpdateData (IReuseCellData CellData);
}
