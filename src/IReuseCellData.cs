/// <summary>
/// Contract for objects that expose an integer Index which can be both read and written.
/// </summary>
public interface IReuseCellData
{
    int Index
    {
        get;
        set;
    }
}
