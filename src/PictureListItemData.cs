/*
 * Cell data for one picture: its list position and the player's HasPictureInfo for it.
 */
using UnityEngine;

public class PictureListItemData : IReuseCellData
{
    #region 외부 참조용 코드.
    public int m_Index;
    public int Index
    {
        get { return m_Index; }
        set { m_Index = value; }
    }

    public HasPictureInfo hasPictureInfo { get; set; }
    #endregion
}
