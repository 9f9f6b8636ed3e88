/*
 * Runs the puzzle scene's HUD in two modes tracked by _isPictureState. SetPictureState shows the
 * share and reset buttons for viewing a picture. SetBoardState shows the draw counter and magic
 * item counts for solving a board. The back button leaves to the Main scene in picture mode and
 * quits the board otherwise. The share, reset and result dialogs open through the menus held in
 * the last fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PuzzleUIManager : MakedObjectSingleton<PuzzleUIManager>
{
    #region 이벤트 호출.
    public void OnClickBackButton()
    {
        // A hidden back button also blocks this handler, so hiding it disables backing out.
        if (!IsBackButtonActive())
        {
            return;
        }

        if (_isPictureState)
        {
            SceneManager.LoadScene("Main");
        }
        else
        {
            MakedObjectSingleton<PictureManager>.Instance.QuitBoard();
        }

        SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_BUTTON_2);
    }

    public void OnClickShareButton()
    {
        // The texture from CapturePicture is handed to the share dialog, which sizes and shows it.
        SharePictureMenu.Set(MakedObjectSingleton<PictureManager>.Instance.CapturePicture());
    }

    public void OnClickResetPuzzleButton()
    {
        PuzzleResetMenu.Set();
    }

    public void OnClickMagicItem_Protect()
    {
        if (SimpleSingleton<DataManager>.Instance.PlayerData.GetMagicItem_Protect() <= 0)
            return;

        // BoardManager decides whether the item applies, and a count is spent only when it reports
        // true.
        bool bIsActive = MakedObjectSingleton<BoardManager>.Instance.UseMagicItem_Protect();

        if (bIsActive)
        {
            // 차감시켜라. : PlayerData.
            SimpleSingleton<DataManager>.Instance.PlayerData.IncreaseMagicItem_Protect(-1);
            UpdateMagicItem();
        }
    }

    public void OnClickMagicItem_PuzzleClear()
    {
        if (SimpleSingleton<DataManager>.Instance.PlayerData.GetMagicItem_PuzzleClear() <= 0)
            return;

        bool bIsActive = MakedObjectSingleton<BoardManager>.Instance.UseMagicItem_PuzzleClear();

        if (bIsActive)
        {
            // 차감시켜라. : PlayerData
            SimpleSingleton<DataManager>.Instance.PlayerData.IncreaseMagicItem_PuzzleClear(-1);
            UpdateMagicItem();
        }
    }
    #endregion

    #region 외부 공개용 함수.
    public void SetPictureState()
    {
        ShareButton.gameObject.SetActive(true);
        ResetButton.gameObject.SetActive(true);
        DrawCount.gameObject.SetActive(false);

        MagicItemObject.gameObject.SetActive(false);

        _isPictureState = true;
    }

    public void SetBoardState()
    {
        ShareButton.gameObject.SetActive(false);
        ResetButton.gameObject.SetActive(false);
        DrawCount.gameObject.SetActive(true);

        MagicItemObject.gameObject.SetActive(true);
        UpdateMagicItem();

        _isPictureState = false;
    }

    /// <summary>
    /// Hides the board widgets without changing _isPictureState, so the back button still acts as
    /// in board mode.
    /// </summary>
    public void OffBoardState()
    {
        DrawCount.gameObject.SetActive(false);

        MagicItemObject.gameObject.SetActive(false);
    }

    public void UpdateMagicItem()
    {
        MagicItem_PuzzleClearCount.text = SimpleSingleton<DataManager>.Instance.PlayerData.GetMagicItem_PuzzleClear().ToString();
        MagicItem_ProtectCount.text = SimpleSingleton<DataManager>.Instance.PlayerData.GetMagicItem_Protect().ToString();
    }

    public void SetDrawCount(int curCnt, int maxCnt, BoardResultGrade.Grade grade)
    {
        // Shows the remaining draws as two digits, e.g. 3 used of 10 gives 07. Past the limit the
        // number goes negative, so 12 of 10 gives -02.
        DrawCount.text = (maxCnt - curCnt).ToString("00");

        DrawCount_Grade.text = grade.ToString();

        // 최대 횟수를 넘기면 숫자 색깔을 (0f, 0.33f, 0.725f) 에서 빨간색까지 점점 변경시키자.
        if (curCnt > maxCnt)
        {
            // The overage fraction drives the red blend: 12 of 10 gives 0.2. At twice the limit
            // the color is fully red, since Lerp clamps.
            DrawCount.color = Color.Lerp(new Color(0f, 0.33f, 0.725f), Color.red, (float)(curCnt - maxCnt) / (float)maxCnt);
        }
        else
        {
            DrawCount.color = new Color(0f, 0.33f, 0.725f);
        }

        // The grade's outline follows the counter color.
        DrawCount_Grade.effectColor = DrawCount.color;
    }

    public void SetInfiniteDrawCount()
    {
        DrawCount.text = "∞";
        DrawCount.color = new Color(0f, 0.33f, 0.725f);
        DrawCount_Grade.text = BoardResultGrade.Grade.S.ToString();
    }

    public void BackButtonActive(bool isActive)
    {
        BackButton.gameObject.SetActive(isActive);
    }

    public bool IsBackButtonActive()
    {
        // Uses activeInHierarchy, so a disabled parent also counts as inactive.
        return BackButton.gameObject.activeInHierarchy;
    }

    public void OpenPictureResult(string pictureId, bool isGetTicket)
    {
        PictureResultMenu.Set(pictureId, isGetTicket);
    }
    #endregion

    #region 기타 코드.
    public UIButton BackButton;
    public UIButton ShareButton;
    public UIButton ResetButton;

    public UILabel DrawCount;
    public UILabel DrawCount_Grade;

    public GameObject MagicItemObject;
    public UILabel MagicItem_PuzzleClearCount;
    public UILabel MagicItem_ProtectCount;

    public SharePictureUI SharePictureMenu;
    public PictureResultUI PictureResultMenu;
    public PuzzleResetUI PuzzleResetMenu;

    /// <summary>
    /// True in picture mode and false in board mode, read by OnClickBackButton.
    /// </summary>
    bool _isPictureState = false;
    #endregion
}
