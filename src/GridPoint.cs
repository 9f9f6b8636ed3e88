/// <summary>
/// A cell of a grid: row counts down from the top, col across from the left. Compared by value, so
/// it serves as a dictionary key and survives the save.
/// </summary>
[System.Serializable]
public struct GridPoint
{
    public int row;
    public int col;

    // 상하좌우 한 칸씩
    public static readonly GridPoint[] DirectionPoint =
    {
        new GridPoint(-1, 0),
        new GridPoint(1, 0),
        new GridPoint(0, -1),
        new GridPoint(0, 1),
    };

    public GridPoint(int row, int col)
    {
        this.row = row;
        this.col = col;
    }

    public static GridPoint operator +(GridPoint a, GridPoint b)
    {
        return new GridPoint(a.row + b.row, a.col + b.col);
    }

    public static bool operator ==(GridPoint a, GridPoint b)
    {
        return a.row == b.row && a.col == b.col;
    }

    public static bool operator !=(GridPoint a, GridPoint b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return obj is GridPoint && this == (GridPoint)obj;
    }

    public override int GetHashCode()
    {
        return row * 397 ^ col;
    }

    public override string ToString()
    {
        return string.Format("({0}, {1})", row, col);
    }
}
