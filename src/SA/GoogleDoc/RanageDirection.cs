/*
 * Chooses between Row (0) and Collumn (1), so the default value is Row.
 */
namespace SA.GoogleDoc
{
    public enum RanageDirection
    {
        Row,
        Collumn
    }
}
