using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One line of a stitch board: the player joins StartPoint and EndPoint with a path of Path.Count
/// cells.
/// </summary>
public class StitchLine
{
    public int Number;
    public Color Color;
    public GridPoint StartPoint;
    public GridPoint EndPoint;
    public List<GridPoint> Path = new List<GridPoint>();
}
