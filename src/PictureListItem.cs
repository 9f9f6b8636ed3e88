/*
 * Draws one picture cell in the collection list and starts its puzzle when chosen. A fully cleared
 * picture shows its texture, fitted into a 180-unit box, along with its completion grade. A partly
 * cleared one shows a placeholder and a truncated progress percent. StartPuzzle passes the id to
 * the puzzle scene through a static field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PictureListItem : UIReuseScrollViewCell
{
    public UITexture PictureTexture;
    public GameObject UnknownPicture;
    public UILabel  ProgressText;
    public UILabel CompleteGradeText;
    public UIButton Background;

    HasPictureInfo _pictureInfo;

    /// <summary>
    /// Longest side, in UI units, of a completed picture's thumbnail.
    /// </summary>
    int _textureMaxSize = 180;


    public override void UpdateData(IReuseCellData CellData)
    {
        PictureListItemData data = CellData as PictureListItemData;
        _pictureInfo = data.hasPictureInfo;

        // Cells are reused, so each branch below must overwrite what an earlier picture set; types
        // other than OFFICIAL and USER_CUSTOM keep the old background.
        PictureData pictureData = SimpleSingleton<DataManager>.Instance.GetPictureData(_pictureInfo.Id);
        // Total pieces. The branches below compare it with ClearPieces.Count, and if more pieces
        // are cleared than this, neither branch runs and the cell keeps its previous content.
        int pieceCount = pictureData.GetRowCnt() * pictureData.GetColCnt();

        // 배경 그레이드 표시.
        if(pictureData.pictureType == PictureData.PictureType.OFFICIAL)
        {
            Background.normalSprite = Constants.GetGradeSprite(pictureData.Grade);
        }
        else if(pictureData.pictureType == PictureData.PictureType.USER_CUSTOM)
        {
            Background.normalSprite = Constants.PictureGradeSprite_Custom;
        }

        if(pieceCount == _pictureInfo.ClearPieces.Count)
        {
            Texture2D texture = SimpleSingleton<DataManager>.Instance.GetTexture(_pictureInfo.Id);
            UnknownPicture.SetActive(false);
            PictureTexture.gameObject.SetActive(true);

            int width = 0;
            int height = 0;

            // Fits the longer side to the max size and keeps the aspect, e.g. a 300x600 texture
            // becomes 90x180.
            if(texture.width < texture.height)
            {
                height = _textureMaxSize;
                width = (int)((float)texture.width / (float)texture.height * _textureMaxSize);
            }
            else
            {
                width = _textureMaxSize;
                height = (int)((float)texture.height / (float)texture.width * _textureMaxSize);
            }

            PictureTexture.width = width;
            PictureTexture.height = height;

            PictureTexture.mainTexture = texture;
            ProgressText.text = string.Empty;
            CompleteGradeText.text = _pictureInfo.GetCompleteGrade();
            CompleteGradeText.color = Constants.GetCompleteGradeTextColor(CompleteGradeText.text);
        }
        else if (pieceCount > _pictureInfo.ClearPieces.Count)
        {
            UnknownPicture.SetActive(true);
            PictureTexture.gameObject.SetActive(false);
            CompleteGradeText.text = string.Empty;

            // Truncated, not rounded: 7 of 12 pieces gives 58.33 and shows 58%.
            float percent = (float)_pictureInfo.ClearPieces.Count / (float)pieceCount;
            ProgressText.text = string.Format("{0}%", (int)(percent * 100));
            ProgressText.color = Color.white;
        }
    }

    public void StartPuzzle()
    {
        PictureManager.LoadPictureID = _pictureInfo.Id;

        if(!PlayerPrefs.HasKey("FirstPuzzlePlay"))
        {
            // Only the key's existence is checked in the shown code, so the stored value does not
            // matter.
            PlayerPrefs.SetInt("FirstPuzzlePlay", 0);
        }
        SceneManager.LoadScene("PicturePuzzle");
    }
}
