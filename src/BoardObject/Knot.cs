namespace BoardObject
{
    /// <summary>
    /// The stitch on a drawn cell.
    /// </summary>
    public class Knot : BoardObjectBase
    {
    }
}
