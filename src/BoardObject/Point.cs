using UnityEngine;

namespace BoardObject
{
    /// <summary>
    /// A line's end point: its colour and, on the TextMesh child, the line's cell count.
    /// </summary>
    public class Point : BoardObjectBase
    {
        public void Set(Color color, int cellCount)
        {
            SetColor(color);
            GetComponentInChildren<TextMesh>().text = cellCount.ToString();
        }
    }
}
