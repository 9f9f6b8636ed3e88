/*
 * Shows a tinted circle with a count label. Init caches the sprite and the child TextMesh, so it
 * must run before On or SetBlockCount.
 */
using UnityEngine;

public class GuideCircle : MonoBehaviour
{
    protected SpriteRenderer _sprite;
    protected TextMesh _text;

    public void Init()
    {
        _sprite = GetComponent<SpriteRenderer>();
        _text = GetComponentInChildren<TextMesh>();

        var meshRenderer = _text.GetComponent<MeshRenderer>();
        // Raises the label's sorting order by 100 so the text draws above the circle sprite.
        meshRenderer.sortingOrder += 100;
    }

    public void On(Color color, int blockCount)
    {
        gameObject.SetActive(true);
        _sprite.color = color;

        SetBlockCount(blockCount);
    }

    public void Off()
    {
        gameObject.SetActive(false);
    }

    public void SetBlockCount(int blockCount)
    {
        _text.text = blockCount.ToString();

        // A count of zero is shown in red and any other count in white.
        if (blockCount == 0)
        {
            _text.color = Color.red;
        }
        else
        {
            _text.color = Color.white;
        }
    }
}
