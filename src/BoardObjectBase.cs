using UnityEngine;

/// <summary>
/// An object on the stitch board, made from an equip item prefab and tinted with its line's colour.
/// </summary>
public class BoardObjectBase : MonoBehaviour
{
    public void SetColor(Color color)
    {
        GetComponent<SpriteRenderer>().color = color;
    }
}
