/*
 * Shows a picture as a grid of pieces, lets the player tap a hidden piece to play a board built
 * from that piece's pixels, and reveals the piece when the board is won. LoadImage, run from
 * Start, reads the picture named by LoadPictureID, lays out one PicturePiece per cell, reopens
 * cells already cleared and frames the camera. PieceSelect pairs a press recorded in Update with
 * the current pointer position, and a short tap on a hidden cell runs BoardOpenProc, which hands
 * that cell's pixels to BoardManager and deactivates this object. CompleteBoard or QuitBoard
 * reactivate it and restore the saved zoom. Most methods index _pieceArr, so LoadImage has to run
 * first.
 */
using MoreMountains.NiceVibrations;
using System.Collections;
using UnityEngine;


public class PictureManager : MakedObjectSingleton<PictureManager>
{
    /// <summary>
    /// Key of the picture to show, read by LoadImage and by the player-data calls here; it has to
    /// be set before this object's Start runs.
    /// </summary>
    public static string LoadPictureID = null;

    // info
    public PicturePiece PiecePrefab;
    /// <summary>
    /// Prefab spawned at the cell's layout position once that cell's board is completed.
    /// </summary>
    public GameObject CompletePieceEffect;

    // variable info
    private PicturePiece[,] _pieceArr;

    private int _pictureWidth;
    private int _pictureHeight;
    private float _pictureWorldWidth;
    private float _pictureWorldHeight;
    /// <summary>
    /// World-space side of one square piece, taken from the picture's world height divided by the
    /// row count and then used for both axes when placing pieces.
    /// </summary>
    private float _pieceLength;
    /// <summary>
    /// Orthographic size that AdjustCamera reapplies: set on load to one piece length over the
    /// aspect, then replaced by the live camera size when a board opens, so leaving the board
    /// returns to the zoom the player had.
    /// </summary>
    private float _cameraSize;

    /// <summary>
    /// World position of the last press; null means no tap is pending, and each exit of PieceSelect
    /// after its null check clears it, so one press opens at most one board.
    /// </summary>
    private Vector3? _curTouchPos;
    /// <summary>
    /// False while a board is open or the reveal sequence runs; BoardOpenProc clears it and the
    /// return paths set it again.
    /// </summary>
    private bool _pieceSelectableState = true;
    private ZoomPanCamera _panCamera;
    private Texture2D _knotTexture;
    /// <summary>
    /// Hides the inherited transform property; it is only assigned in LoadImage, and GetTouchPos
    /// and the piece parenting read this field.
    /// </summary>
    private new Transform transform;

    public void Awake()
    {
        _panCamera = Camera.main.GetComponent<ZoomPanCamera>();
    }

    public void Start()
    {
        LoadImage();
    }

    public void LoadImage()
    {
        // Destroys any grid from an earlier load so pieces never stack when LoadImage runs again.
        Clear();

        transform = GetComponent<Transform>();

        PictureData pictureData = DataManager.Instance.GetPictureData(LoadPictureID);
        Texture2D pictureTexture = DataManager.Instance.GetTexture(LoadPictureID);
        // The centre pivot makes the sprite's bounds symmetric about the origin; only their size
        // is used, as the world width and height that the layout and touch maths here rely on.
        Sprite pictureSprite = Sprite.Create(pictureTexture, new Rect(0, 0, pictureTexture.width, pictureTexture.height), new Vector2(0.5f, 0.5f));
        HasPictureInfo info = DataManager.Instance.PlayerData.HasPictures[LoadPictureID];

        // The board is initialised with this picture's board size, then deactivated further down
        // until a cell is chosen.
        BoardManager.Instance.Init(pictureData.GetBoardSize());
        _pictureWidth = pictureSprite.texture.width;
        _pictureHeight = pictureSprite.texture.height;
        _pictureWorldWidth = pictureSprite.bounds.size.x;
        _pictureWorldHeight = pictureSprite.bounds.size.y;
        int colCnt = pictureData.GetColCnt();
        int rowCnt = pictureData.GetRowCnt();
        // Example: a world height of 6 units with 6 rows gives pieces 1 unit on a side.
        _pieceLength = _pictureWorldHeight / rowCnt;
        // Indexed [row, col], with row 0 at the top of the picture as GetGridPosVector places it.
        _pieceArr = new PicturePiece[rowCnt, colCnt];
        _knotTexture = DataManager.Instance.GetCurrentKnotTexture();

        for (int row = 0; row < _pieceArr.GetLength(0); row++)
        {
            for (int col = 0; col < _pieceArr.GetLength(1); col++)
            {
                GridPoint pos = new GridPoint(row, col);
                PicturePiece piece = Instantiate<PicturePiece>(PiecePrefab);

                // Init takes the column as x and the row as y.
                piece.Init(pictureTexture, _knotTexture, rowCnt, colCnt, pictureData.Type, col, row);
                piece.transform.SetParent(transform);
                // Example: a 6 by 6 unit picture with 1 unit pieces puts cell (0, 0) at (-2.5,
                // 2.5), the centre of the top-left cell.
                piece.transform.localPosition = GetGridPosVector(pos);

                _pieceArr[row, col] = piece;
                // Cells listed as cleared in the saved record are shown opened straight away.
                if (info.ClearPieces.ContainsKey(pos))
                {
                    piece.Open();
                }
            }
        }

        // Same value AdjustCamera sets as the zoom-in limit.
        _cameraSize = _pieceLength / Camera.main.aspect;

        AdjustCamera();
        MoveToCenterCamera();
        BoardManager.Instance.gameObject.SetActive(false);
        PuzzleUIManager.Instance.SetPictureState();
        
        // Each of the four puzzle sizes has its own music; any other type leaves the current music
        // playing.
        switch(pictureData.Type)
        {
            case PictureData.PuzzleType.PUZ_6X6:
                {
                    SoundManager.Instance.PlayBGM(SoundManager.BGM_SOUND.BGM_6X6PUZZLE);
                    break;
                }
            case PictureData.PuzzleType.PUZ_8X8:
                {
                    SoundManager.Instance.PlayBGM(SoundManager.BGM_SOUND.BGM_8X8PUZZLE);
                    break;
                }
            case PictureData.PuzzleType.PUZ_10X10:
                {
                    SoundManager.Instance.PlayBGM(SoundManager.BGM_SOUND.BGM_10X10PUZZLE);
                    break;
                }
            case PictureData.PuzzleType.PUZ_12X12:
                {
                    SoundManager.Instance.PlayBGM(SoundManager.BGM_SOUND.BGM_12X12PUZZLE);
                    break;
                }
        }
    }

    /// <summary>
    /// Called with the cell whose board was just won: reactivates this view, which BoardOpenProc
    /// deactivated, saves the result with its grade, then starts the reveal coroutine by name.
    /// </summary>
    public void CompleteBoard(GridPoint completePiece, BoardResultGrade.Grade grade)
    {
        gameObject.SetActive(true);

        DataManager.Instance.PlayerData.CompletePiece(LoadPictureID, completePiece, grade);
        StartCoroutine("CompleteBoardProc", completePiece);
    }

    /// <summary>
    /// Runs the reveal in order: lock the back button, reframe on the cell, open it, play the
    /// board's effect and wait its length (zero when there is no clone), spawn the piece effect
    /// with sound and haptics, wait 1.2 s, then give input back and check for a finished picture.
    /// </summary>
    IEnumerator CompleteBoardProc(GridPoint completePiece)
    {
        PuzzleUIManager.Instance.BackButtonActive(false);

        // Restores the zoom saved when the board opened before the camera moves to the cell.
        AdjustCamera();
        MoveCamera(completePiece);
        GetPiece(completePiece).Open();

        // play board effect
        var pieceClone = BoardManager.Instance.CompletePieceClone;
        if (pieceClone != null)
        {
            pieceClone.EffectStart();
        }
        
        ShowPuzzleAds();
        yield return new WaitForSeconds(pieceClone != null ? pieceClone.EffectTimeSec : 0f);

        // show piece reaction
        GameObject effect = Instantiate(CompletePieceEffect);
        Vector3 posVector = GetGridPosVector(completePiece);
        // Uses the cell's layout x and y with a fixed z of -10 instead of the grid's 0.
        effect.transform.position = new Vector3(posVector.x, posVector.y, -10f);
        SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_CLEARPIECE);
        VibrationCtrl.Instance.Haptic(HapticTypes.HeavyImpact);
        yield return new WaitForSeconds(1.2f);

        // change state
        SetActivePanCamera(true);
        PuzzleUIManager.Instance.BackButtonActive(true);
        PuzzleUIManager.Instance.SetPictureState();
        SetPieceSelectableState(true);
        
        // if complete picture
        if (IsCompletePicture())
        {
            HasPictureInfo info = DataManager.Instance.PlayerData.HasPictures[LoadPictureID];

            // Tickets are paid only while the saved record is not marked cleared; the result
            // screen opens either way and is told whether a reward was given.
            bool isReward = !info.IsCleared;
            if (isReward)
            {
                DataManager.Instance.PlayerData.IncreaseTicket(Constants.GetRewardTicket());
                DataManager.Instance.PlayerData.ClearPicture(LoadPictureID);
            }

            PuzzleUIManager.Instance.OpenPictureResult(LoadPictureID, isReward);
        }
    }

    public void Update()
    {
        // Escape acts as the back button and skips tap tracking for that frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PuzzleUIManager.Instance.OnClickBackButton();
            return;
        }

        // Only the press is recorded here; PieceSelect judges the tap against the pointer position
        // at the time it is called.
        if (Input.GetMouseButtonDown(0))
        {
            _curTouchPos = GetTouchPos();
        }
    }

    /// <summary>
    /// Turns a short tap into opening a board; it does nothing while this view is inactive because
    /// a board is open, while selection is off, or when no press was recorded.
    /// </summary>
    public void PieceSelect()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (!_pieceSelectableState)
        {
            return;
        }

        if (_curTouchPos == null)
        {
            return;
        }

        // 마우스/손가락 이동량이 많으면 실패
        Vector3 gapVec = GetTouchPos() - (Vector3) _curTouchPos;
        // The limit is compared squared, 0.0025: a drift of (0.03, 0.03) gives 0.0018 and still
        // counts as a tap, while (0.04, 0.04) gives 0.0032 and is dropped.
        if (gapVec.sqrMagnitude >= Mathf.Pow(0.05f, 2))
        {
            _curTouchPos = null;
            return;
        }
        
        GridPoint pos = GetTouchGrid();

        PicturePiece piece = GetPiece(pos);
        // Taps outside the grid give a null piece; only hidden cells can open a board.
        if (null == piece || piece.State != PicturePiece.STATE.HIDE)
        {
            _curTouchPos = null;
            return;
        }

        _curTouchPos = null;
        StartCoroutine("BoardOpenProc", pos);
    }

    public void SetPieceSelectableState(bool isSelectable)
    {
        _pieceSelectableState = isSelectable;
    }

    /// <summary>
    /// Copies the chosen cell's block of texels, one per board cell, into a colour grid for
    /// BoardManager, then locks selection and deactivates this view until CompleteBoard or
    /// QuitBoard brings it back.
    /// </summary>
    IEnumerator BoardOpenProc(GridPoint selectPos)
    {
        // Saves the player's current zoom so AdjustCamera can restore it after the board.
        _cameraSize = Camera.main.orthographicSize;

        Color[,] colorArr = new Color[(int)BoardManager.Instance.BoardSize.x, (int)BoardManager.Instance.BoardSize.y];
        // Every piece's sprite is cut from the same full picture texture, so the first piece's
        // texture serves for any cell.
        Texture2D texture = _pieceArr[0, 0].PieceSprite.sprite.texture;

        // Example: with a 6 by 6 board, cell row 2, col 1 starts at texel x 6 and y 12 counted
        // from the top.
        int startPixelX = selectPos.col * (int)BoardManager.Instance.BoardSize.x;
        int startPixelY = selectPos.row * (int)BoardManager.Instance.BoardSize.y;
        int curRow = 0;
        int curCol = 0;

        for (int y = startPixelY; y < startPixelY + BoardManager.Instance.BoardSize.y; y++)
        {
            curCol = 0;
            for (int x = startPixelX; x < startPixelX + BoardManager.Instance.BoardSize.x; x++)
            {
                // Texture y runs upward while rows run downward, hence the flip: in a 36 texel
                // tall picture, y 12 reads texel row 23.
                Color colorPixel = texture.GetPixel(x, texture.height - 1 - y);
                colorArr[curRow, curCol] = colorPixel;

                ++curCol;
            }

            ++curRow;
        }

        BoardManager.Instance.SetBoard(selectPos, colorArr);
        SetPieceSelectableState(false);
        // While inactive, Update stops and PieceSelect refuses taps, and QuitBoard's guard lets it
        // run.
        gameObject.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Sets pan limits to the picture's world size plus a margin, 1.8 times the height for portrait
    /// pictures or 1.55 times the width otherwise, with the other side following the screen aspect,
    /// then applies _cameraSize. Example: width 6 at aspect 0.5 gives 9.3 across and 18.6 high, so
    /// limits of ±4.65 and ±9.3.
    /// </summary>
    public void AdjustCamera()
    {
        float horzLength;
        float vertLength;

        // Pixel sizes decide the branch; a square picture takes the width branch.
        if (_pictureHeight > _pictureWidth)
        {
            vertLength = _pictureWorldHeight * 1.8f;
            horzLength = vertLength * Camera.main.aspect;
        }
        else
        {
            horzLength = _pictureWorldWidth * 1.55f;
            vertLength = horzLength / Camera.main.aspect;
        }

        _panCamera.LeftBoundary = -horzLength * 0.5f;
        _panCamera.RightBoundary = horzLength * 0.5f;
        _panCamera.TopBoundary = vertLength * 0.5f;
        _panCamera.BottomBoundary = -vertLength * 0.5f;
        _panCamera.ZoomInLimitSize = _pieceLength / Camera.main.aspect;

        Camera.main.orthographicSize = _cameraSize;
    }

    public void MoveToCenterCamera()
    {
        _panCamera.MoveToCenter(true);
    }

    public void MoveCamera(GridPoint piece)
    {
        Vector3 pos = GetGridPosVector(piece);
        _panCamera.MoveTo(pos);
    }

    /// <summary>
    /// Destroys every piece and resets layout and input state; _knotTexture and the transform field
    /// are left as they are.
    /// </summary>
    public void Clear()
    {
        if (_pieceArr != null)
        {
            for (int row = 0; row < _pieceArr.GetLength(0); row++)
            {
                for (int col = 0; col < _pieceArr.GetLength(1); col++)
                {
                    Destroy(_pieceArr[row, col].gameObject);
                }
            }
        }

        _pieceArr = null;
        _pictureWidth = 0;
        _pictureHeight = 0;
        _pictureWorldWidth = 0;
        _pictureWorldHeight = 0;
        _cameraSize = 0;
        _pieceLength = 0;
        _curTouchPos = null;
        _pieceSelectableState = true;
    }

    /// <summary>
    /// False as soon as any cell is still hidden; needs a loaded grid.
    /// </summary>
    public bool IsCompletePicture()
    {
        for (int row = 0; row < _pieceArr.GetLength(0); row++)
        {
            for (int col = 0; col < _pieceArr.GetLength(1); col++)
            {
                if (_pieceArr[row, col].State == PicturePiece.STATE.HIDE)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public void SetActivePanCamera(bool isActive)
    {
        _panCamera.AllowPan = isActive;
        _panCamera.AllowZoom = isActive;
    }

    public PicturePiece GetPiece(GridPoint pos)
    {
        if (IsValidGrid(pos))
        {
            return _pieceArr[pos.row, pos.col];
        }

        return null;
    }

    /// <summary>
    /// Converts the pointer to world space and replaces z with this object's depth, so press and
    /// release positions compare on one plane.
    /// </summary>
    private Vector3 GetTouchPos()
    {
        Vector3 touchPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        touchPos = new Vector3(touchPos.x, touchPos.y, transform.position.z);

        return touchPos;
    }

    /// <summary>
    /// Rows count down from the picture's top edge and columns right from its left edge; points
    /// above or to the left floor to negative indices, which IsValidGrid rejects. Example: a 6 unit
    /// square picture with 6 columns gives a 1 unit step, and a touch at (-2.2, 1.4) maps to row 1,
    /// col 0.
    /// </summary>
    private GridPoint GetTouchGrid()
    {
        Vector3 touchPos = GetTouchPos();
        float pieceScale = _pictureWorldWidth / _pieceArr.GetLength(1);

        var row = Mathf.FloorToInt((_pictureWorldHeight * 0.5f - touchPos.y) / pieceScale);
        var col = Mathf.FloorToInt((touchPos.x + _pictureWorldWidth * 0.5f) / pieceScale);

        return new GridPoint(row, col);
    }

    /// <summary>
    /// Centre of a cell relative to this object, stepping _pieceLength from the picture's top-left
    /// corner.
    /// </summary>
    public Vector3 GetGridPosVector(GridPoint pos)
    {
        var xOffset = -_pictureWorldWidth * 0.5f + _pieceLength * pos.col + _pieceLength * 0.5f;
        var yOffset = _pictureWorldHeight * 0.5f - _pieceLength * pos.row - _pieceLength * 0.5f;

        return new Vector3(xOffset, yOffset, 0);
    }

    private bool IsValidGrid(GridPoint pos)
    {
        if (pos.row < 0 || pos.col < 0) return false;
        if (pos.row >= _pieceArr.GetLength(0) || pos.col >= _pieceArr.GetLength(1)) return false;

        return true;
    }

    /// <summary>
    /// Acts only while this view is inactive, i.e. a board is open: quits it, brings the picture
    /// back and recentres on the board's current cell before re-enabling pan, zoom and selection.
    /// </summary>
    public void QuitBoard()
    {
        if (gameObject.activeInHierarchy)
        {
            return;
        }

        BoardManager.Instance.Quit();
        gameObject.SetActive(true);
        AdjustCamera();
        MoveCamera(BoardManager.Instance.CurPiece);
        PuzzleUIManager.Instance.SetPictureState();
        SetActivePanCamera(true);
        SetPieceSelectableState(true);
    }

    /// <summary>
    /// Does nothing when no cell was ever cleared; otherwise wipes the saved progress, hides every
    /// piece and recentres the camera.
    /// </summary>
    public void ResetPictureData()
    {
        HasPictureInfo info = DataManager.Instance.PlayerData.HasPictures[LoadPictureID];
        if (info.ClearPieces.Count < 1)
        {
            return;
        }

        DataManager.Instance.PlayerData.ResetPicture(LoadPictureID);

        for (int row = 0; row < _pieceArr.GetLength(0); row++)
        {
            for (int col = 0; col < _pieceArr.GetLength(1); col++)
            {
                _pieceArr[row, col].Hide();
            }
        }

        AdjustCamera();
        MoveToCenterCamera();
        SetPieceSelectableState(true);
    }

    public void ShowPuzzleAds()
    {
        AdsManager.Instance.OpenDisplayAds();
    }

    /// <summary>
    /// Centres the camera and zooms so the larger world side fits, passing true when that side is
    /// the height, then captures the screen area covering the picture's bounds about the origin.
    /// </summary>
    public Texture2D CapturePicture()
    {
        MoveToCenterCamera();
        if (_pictureWorldWidth >= _pictureWorldHeight)
        {
            _panCamera.ZoomWorldCoord(_pictureWorldWidth, false);
        }
        else
        {
            _panCamera.ZoomWorldCoord(_pictureWorldHeight, true);
        }
        return UTIL.CaptureScreen(new Vector3(-_pictureWorldWidth * 0.5f, -_pictureWorldHeight * 0.5f), new Vector3(_pictureWorldWidth * 0.5f, _pictureWorldHeight * 0.5f));
    }
}
