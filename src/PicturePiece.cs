/*
 * One cell of the picture: Init cuts the cell's rectangle from the picture into a sprite and gives
 * its material the knot texture, the cell's UV bounds and a knot ratio for the puzzle size. The
 * BLANK shader keyword draws the hidden look, so Open and Hide only flip State and that keyword,
 * and repeat calls do nothing.
 */
using UnityEngine;

public class PicturePiece : MonoBehaviour
{
    public enum STATE
    {
        NONE = 0,
        HIDE,
        OPEN
    }

    /// <summary>
    /// Column index; _y below is the row counted from the top.
    /// </summary>
    private int _x;
    private int _y;
    public SpriteRenderer PieceSprite;

    public STATE State
    {
        get; set;
    }

    public void Init(Texture2D pictureTexture, Texture2D knotTexture, int pictureRowCnt, int pictureColCnt, PictureData.PuzzleType type, int x, int y)
    {
        _x = x;
        _y = y;

        PieceSprite = GetComponent<SpriteRenderer>();
        State = STATE.HIDE;

        // Renderer.material gives this renderer its own material instance, so keyword changes
        // affect only this piece.
        Material mat = PieceSprite.material;

        int pictureLeft;
        int pictureTop;

        int resultColLength = PictureData.GetBoardCol(type);
        int resultRowLength = PictureData.GetBoardRow(type);
        pictureLeft = _x * resultColLength;
        // Texture rects start at the bottom-left, so rows are flipped: with 6 rows of 6 texels,
        // row 0 starts at y 30.
        pictureTop = (pictureRowCnt - (_y + 1)) * resultRowLength;

        PieceSprite.sprite = Sprite.Create(pictureTexture,
				new Rect(pictureLeft, pictureTop, resultColLength, resultRowLength),
			    new Vector2(0.5f, 0.5f));

        mat.SetTexture("_KnotTex", knotTexture);
        
        // Example: in a 36 texel wide picture, column 1 with 6 texel cells spans u 6/36 to 12/36.
        float uvMinX = (float)(_x * resultColLength) / pictureTexture.width;
        float uvMinY = (float)(pictureTexture.height - (_y + 1) * resultRowLength) / pictureTexture.height;
        float uvMaxX = (float)((_x + 1) * resultColLength) / pictureTexture.width;
        float uvMaxY = (float)(pictureTexture.height - (_y * resultRowLength)) / pictureTexture.height;

        mat.SetFloat("_UVMinX", uvMinX);
        mat.SetFloat("_UVMinY", uvMinY);
        mat.SetFloat("_UVMaxX", uvMaxX);
        mat.SetFloat("_UVMaxY", uvMaxY);
        // Every piece starts in the hidden look, matching State HIDE.
        mat.EnableKeyword("BLANK");

        // Types not listed leave _KnotRatio at the material's own value.
        switch (type)
        {
            case PictureData.PuzzleType.PUZ_6X6:
                {
                    mat.SetFloat("_KnotRatio", 0.6f);
                    break;
                }
            case PictureData.PuzzleType.PUZ_8X8:
                {
                    mat.SetFloat("_KnotRatio", 0.8f);
                    break;
                }
            case PictureData.PuzzleType.PUZ_10X10:
                {
                    mat.SetFloat("_KnotRatio", 1f);
                    break;
                }
            case PictureData.PuzzleType.PUZ_12X12:
                {
                    mat.SetFloat("_KnotRatio", 1.2f);
                    break;
                }
        }
    }

    public void Open()
    {
        if (State == STATE.OPEN) return;

        State = STATE.OPEN;
        PieceSprite.material.DisableKeyword("BLANK");
    }

    public void Hide()
    {
        if (State == STATE.HIDE) return;

        State = STATE.HIDE;
        PieceSprite.material.EnableKeyword("BLANK");
    }
}
