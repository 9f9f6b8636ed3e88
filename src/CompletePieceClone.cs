/*
 * Captures the board area of the screen into a texture, shows it as a sprite centred on the
 * camera, then tweens it toward a grid cell while it shrinks and fades. Afterwards it destroys the
 * sprite, the texture and itself. Capture must be called before EffectStart, because EffectProc
 * reads the texture and the three scale values Capture stores.
 */
using UnityEngine;
using System.Collections;

public class CompletePieceClone : MonoBehaviour
{
    public float EffectTimeSec;
    protected GridPoint _piece;
    protected Texture2D _texture;
    protected SpriteRenderer _renderer;

    protected float _captureBoardScale;
    protected float _captureWorldHeight; 
    protected float _captureHeightRatio;

    public void Capture(GridPoint piece, Vector2 boardWorldCoordMin, Vector2 boardWorldCoordMax)
    {
        _renderer = GetComponent<SpriteRenderer>();

        if (_renderer == null)
        {
            Destroy(gameObject);
            return;
        }

        _piece = piece;

        var spos = (Vector2)Camera.main.WorldToScreenPoint(boardWorldCoordMin);
        var epos = (Vector2)Camera.main.WorldToScreenPoint(boardWorldCoordMax);
        var height = epos.y - spos.y;
        // World units per screen pixel, times 100. For example, a board 8 units tall covering 800
        // pixels gives 1.0.
        _captureBoardScale = (boardWorldCoordMax.y - boardWorldCoordMin.y) * 100.0f / height;
        _captureWorldHeight = boardWorldCoordMax.y - boardWorldCoordMin.y;
        // Share of the visible height the board occupies. For example, 8 units with
        // orthographicSize 5 gives 8/10 = 0.8.
        _captureHeightRatio = (boardWorldCoordMax.y - boardWorldCoordMin.y) / (Camera.main.orthographicSize * 2.0f);
        _texture = UTIL.CaptureScreen(boardWorldCoordMin, boardWorldCoordMax);
    }

    public void EffectStart()
    {
        StartCoroutine("EffectProc");
    }

    public IEnumerator EffectProc()
    {
        // If the camera size has not changed since Capture, the second factor equals 1, leaving
        // only _captureBoardScale. With the sprite's 100 pixels per unit, that sizes a texture as
        // tall as the board's screen pixels back to the board's world height.
        gameObject.transform.localScale *= _captureBoardScale * (_captureHeightRatio * Camera.main.orthographicSize * 2.0f / _captureWorldHeight);
        var sprite = Sprite.Create(_texture, new Rect(0, 0, _texture.width, _texture.height), new Vector2(0.5f, 0.5f));
        _renderer.sprite = sprite;

        transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z);

        iTween.MoveTo(gameObject, iTween.Hash("position", MakedObjectSingleton<PictureManager>.Instance.GetGridPosVector(_piece), "time", EffectTimeSec, "easetype", "easeOutCubic"));
        // The localScale factors cancel, leaving BoardSize.x divided by the texture width. For
        // example, 8 / 800 gives 0.01.
        var toScale = gameObject.transform.localScale.x * (MakedObjectSingleton<BoardManager>.Instance.BoardSize.x / (_texture.width * gameObject.transform.localScale.x));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(toScale, toScale), "time", EffectTimeSec, "easetype", "easeOutCubic"));
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.0f, "time", EffectTimeSec, "easetype", "easeInExpo"));

        // The wait matches the tween time. The runtime-created sprite and texture are destroyed
        // explicitly, because destroying the GameObject does not free them.
        yield return new WaitForSeconds(EffectTimeSec);
        Destroy(sprite);
        Destroy(_texture);
        Destroy(gameObject);
    }
}
