/*
 * Runs one stitch board: Open maps each line's end points, places the point objects and fits the
 * camera, and Update then turns mouse input into strokes. A press on an end point starts a stroke,
 * moves extend or retract it one orthogonal cell at a time, and a release joins the line when the
 * stroke ends on the other end with exactly the line's cell count. Joined lines own their knots in
 * _knots; once every line has knots, Complete runs once, clearing the board and passing the result
 * either to the tutorial or to the picture. Init must set BoardSize before Open.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The stitch board of one piece (or of a tutorial): BoardSize cells a side, one world unit a cell,
/// centred on the origin. The player joins each line's two end points by dragging a path of exactly
/// the line's cell count.
/// </summary>
public class BoardManager : MakedObjectSingleton<BoardManager>
{
    public CompletePieceClone CompletePieceClonePrefab;
    public GuideCircle GuideCirclePrefab;

    /// <summary>
    /// Drawable gates only touch input; Update still checks for completion while it is false, and
    /// Open sets it back to true.
    /// </summary>
    public bool Drawable = true;

    /// <summary>
    /// x is the column count and y the row count; the camera fit, cell positions and bounds checks
    /// all read it.
    /// </summary>
    public Vector2 BoardSize { get; private set; }
    public GridPoint CurPiece { get; private set; }
    public CompletePieceClone CompletePieceClone { get; private set; }

    private List<StitchLine> _lines = new List<StitchLine>();
    // 끝점 -> 선
    private Dictionary<GridPoint, StitchLine> _endPoints = new Dictionary<GridPoint, StitchLine>();
    // 연결된 선이 차지한 칸
    private Dictionary<GridPoint, StitchLine> _joinedCells = new Dictionary<GridPoint, StitchLine>();
    /// <summary>
    /// A line is joined exactly when it is a key here; Update completes the board when the count of
    /// keys reaches _lines.Count.
    /// </summary>
    private Dictionary<StitchLine, List<GameObject>> _knots = new Dictionary<StitchLine, List<GameObject>>();
    private List<GameObject> _points = new List<GameObject>();

    /// <summary>
    /// The stroke in progress; _drawLine is null when there is none, and Update only calls Move or
    /// Release while it is set.
    /// </summary>
    private StitchLine _drawLine;
    private List<GridPoint> _drawPath = new List<GridPoint>();

    /// <summary>
    /// _drawCount counts every release, joined or not; _lineCount counts only lines longer than one
    /// cell. Both feed the grade.
    /// </summary>
    private int _drawCount;
    private int _lineCount;
    /// <summary>
    /// _isOpen is true from Open until Complete or Clear, so Complete runs once per board.
    /// </summary>
    private bool _isOpen;
    private bool _isProtect;
    private TutorialBase _tutorial;
    private GuideCircle _guideCircle;
    private CoinDropEffect _coinDropEffect;

    public void Awake()
    {
        // One guide circle is made here and reused for every stroke.
        _guideCircle = Instantiate(GuideCirclePrefab);
        _guideCircle.transform.SetParent(transform);
        _guideCircle.Init();
        _guideCircle.Off();

        // The coin effect may be missing, as the tutorial scene makes none; Complete uses it only
        // for picture boards.
        _coinDropEffect = FindObjectOfType<CoinDropEffect>();
        if (_coinDropEffect != null)
        {
            _coinDropEffect.Init();
        }
    }

    public void Init(Vector2 boardSize)
    {
        BoardSize = boardSize;
    }

    /// <summary>
    /// Opens the board of a picture's piece with lines found in the piece's colours.
    /// </summary>
    public void SetBoard(GridPoint piece, Color[,] colorArr)
    {
        // CurPiece stays set after the board closes; Complete passes it to the clone's Capture and
        // to PictureManager.
        CurPiece = piece;
        Open(new FindingStitchLine().SetStitchLines(colorArr), null);
    }

    /// <summary>
    /// Opens a board with fixed lines; when they are all joined, the tutorial's TutorialClear runs.
    /// </summary>
    public void SetTutorialBoard(TutorialBase tutorial, List<StitchLine> lines)
    {
        Open(lines, tutorial);
    }

    private void Open(List<StitchLine> lines, TutorialBase tutorial)
    {
        // Clearing first destroys the previous board's points and knots and empties the lookup
        // tables, so a reopened board starts from nothing.
        Clear();
        gameObject.SetActive(true);

        _lines = lines;
        _tutorial = tutorial;
        _isOpen = true;
        Drawable = true;
        _lineCount = 0;

        BoardObject.Point pointPrefab = DataManager.Instance.GetCurrentEquipItemPrefab<BoardObject.Point>();
        foreach (StitchLine line in _lines)
        {
            _endPoints[line.StartPoint] = line;
            _endPoints[line.EndPoint] = line;
            AddPoint(pointPrefab, line, line.StartPoint);

            // 한 칸짜리 선은 처음부터 연결
            if (line.Path.Count == 1)
            {
                // A one-cell line gets a single point and its knot at once and is left out of
                // _lineCount, so it never costs a draw; Press ignores its point.
                Join(line, line.Path);
                continue;
            }

            AddPoint(pointPrefab, line, line.EndPoint);
            ++_lineCount;
        }

        // 보드가 화면에 들어오도록
        Camera.main.orthographicSize = Mathf.Max(BoardSize.y * 0.5f, BoardSize.x * 0.5f / Camera.main.aspect) * 1.2f;
        // The orthographic size set above is half the visible height: the larger of half the board
        // height and half its width over the aspect, plus a fifth. A 10 by 10 board at aspect 1.5
        // gives max(5, 3.33) × 1.2 = 6. The camera is then centred on the board.
        Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);
        ZoomPanCamera panCamera = Camera.main.GetComponent<ZoomPanCamera>();
        if (panCamera != null)
        {
            panCamera.AllowPan = false;
            panCamera.AllowZoom = false;
        }

        if (_tutorial == null)
        {
            // Tutorial boards leave the puzzle UI alone.
            PuzzleUIManager.Instance.SetBoardState();
            UpdateDrawCount();
        }
    }

    private void AddPoint(BoardObject.Point prefab, StitchLine line, GridPoint cell)
    {
        BoardObject.Point point = Instantiate(prefab);
        point.transform.SetParent(transform);
        point.transform.position = GetCellPos(cell);
        point.Set(line.Color, line.Path.Count);
        _points.Add(point.gameObject);
    }

    public void Update()
    {
        if (!_isOpen)
            return;

        if (Drawable)
        {
            // The release frame also runs Move, so a finger that enters a cell on the frame it
            // lifts still extends the path before Release checks it.
            if (Input.GetMouseButtonDown(0))
            {
                Press(GetTouchCell());
            }
            else if (_drawLine != null && (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)))
            {
                Move(GetTouchCell());
            }

            if (_drawLine != null && Input.GetMouseButtonUp(0))
            {
                Release();
            }
        }

        // This check runs every open frame, even while Drawable is false, so a PuzzleClear that
        // joins all lines completes the board on the next Update.
        if (_knots.Count == _lines.Count)
        {
            Complete();
        }
    }

    private void Press(GridPoint cell)
    {
        StitchLine line;
        // Only end points of lines longer than one cell start a stroke; any other press leaves
        // _drawLine null.
        if (!_endPoints.TryGetValue(cell, out line) || line.Path.Count == 1)
            return;

        // 연결된 선의 끝점을 누르면 선을 풀고 다시 그린다.
        if (_knots.ContainsKey(line))
        {
            Disconnect(line);
            SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_DISCONNECT_DRAWLINE);
        }

        // The stroke starts on the pressed cell, which may be either end of the line.
        _drawLine = line;
        _drawPath.Clear();
        _drawPath.Add(cell);

        if (DataManager.Instance.GameOptionData.GuideCircle)
        {
            // The count is the number of cells still to add. The pressed cell is already in the
            // path, so a 4-cell line shows 3.
            _guideCircle.On(line.Color, line.Path.Count - 1);
            _guideCircle.transform.position = GetCellPos(cell);
        }
    }

    private void Move(GridPoint cell)
    {
        GridPoint last = _drawPath[_drawPath.Count - 1];
        if (cell == last)
            return;

        // 한 칸 되돌아가기
        if (_drawPath.Count > 1 && cell == _drawPath[_drawPath.Count - 2])
        {
            // Stepping back onto the previous cell undoes one cell. This is checked before
            // IsFreeCell, which would reject that cell because it is already in the path.
            _drawPath.RemoveAt(_drawPath.Count - 1);
        }
        else if (IsNextCell(last, cell) && IsFreeCell(cell) && _drawPath.Count < _drawLine.Path.Count)
        {
            // A cell is added only when it is orthogonally next to the tip, free, and the path
            // still has room. A jump over several cells in one frame is dropped until the finger
            // returns next to the tip.
            _drawPath.Add(cell);
        }
        else
        {
            return;
        }

        // After each change the guide shows the cells left: a 4-cell line with 2 cells drawn shows
        // 2.
        _guideCircle.SetBlockCount(_drawLine.Path.Count - _drawPath.Count);
        _guideCircle.transform.position = GetCellPos(cell);
    }

    private void Release()
    {
        StitchLine line = _drawLine;
        GridPoint first = _drawPath[0];
        GridPoint last = _drawPath[_drawPath.Count - 1];
        // The target is whichever end the stroke did not start on, so a line can be drawn in
        // either direction.
        GridPoint otherEnd = first == line.StartPoint ? line.EndPoint : line.StartPoint;

        // A stroke that reaches the other end too early fails the count check. For a 3-cell line
        // from (0,0) to (0,2), the path (0,0), (0,1), (0,2) joins.
        if (last == otherEnd && _drawPath.Count == line.Path.Count)
        {
            Join(line, _drawPath);
            SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_CONNECT_DRAWLINE);
        }

        _drawLine = null;
        _guideCircle.Off();

        // Every release counts as a draw, joined or not.
        ++_drawCount;
        UpdateDrawCount();
    }

    private void Join(StitchLine line, List<GridPoint> path)
    {
        BoardObject.Knot knotPrefab = DataManager.Instance.GetCurrentEquipItemPrefab<BoardObject.Knot>();
        List<GameObject> knots = new List<GameObject>();

        foreach (GridPoint cell in path)
        {
            BoardObject.Knot knot = Instantiate(knotPrefab);
            knot.transform.SetParent(transform);
            knot.transform.position = GetCellPos(cell);
            knot.SetColor(line.Color);
            knots.Add(knot.gameObject);
            // Every path cell is marked joined, end points included, which stops other strokes
            // from crossing it.
            _joinedCells[cell] = line;
        }

        _knots[line] = knots;
    }

    private void Disconnect(StitchLine line)
    {
        foreach (GameObject knot in _knots[line])
        {
            Destroy(knot);
        }

        _knots.Remove(line);

        // The keys are copied to a list first because the dictionary cannot change while it is
        // being enumerated.
        foreach (GridPoint cell in _joinedCells.Where(pair => pair.Value == line).Select(pair => pair.Key).ToList())
        {
            _joinedCells.Remove(cell);
        }
    }

    private bool IsNextCell(GridPoint a, GridPoint b)
    {
        // Manhattan distance of exactly 1, so no diagonals: (2,3) to (2,4) counts, but (2,3) to
        // (3,4) does not.
        return Mathf.Abs(a.row - b.row) + Mathf.Abs(a.col - b.col) == 1;
    }

    /// <summary>
    /// Inside the board, not on a joined line, the stroke or another line's end point.
    /// </summary>
    private bool IsFreeCell(GridPoint cell)
    {
        // Off-board cells from GetTouchCell come back negative or past the size and stop here; the
        // ints are compared against BoardSize's floats.
        if (cell.row < 0 || cell.col < 0 || cell.row >= BoardSize.y || cell.col >= BoardSize.x)
            return false;

        // The stroke's own cells, the start cell included, are not free.
        if (_joinedCells.ContainsKey(cell) || _drawPath.Contains(cell))
            return false;

        StitchLine line;
        // Another line's end point blocks the stroke, but the drawn line's own end points are
        // allowed, which is how a stroke reaches its other end.
        return !_endPoints.TryGetValue(cell, out line) || line == _drawLine;
    }

    private BoardResultGrade.Grade GetGrade()
    {
        // With Protect, the grade is S whatever the draw count.
        if (_isProtect)
            return BoardResultGrade.Grade.S;

        return BoardResultGrade.GetGrade(_drawCount, _lineCount);
    }

    private void UpdateDrawCount()
    {
        if (_tutorial != null)
            return;

        if (_isProtect)
        {
            PuzzleUIManager.Instance.SetInfiniteDrawCount();
        }
        else
        {
            PuzzleUIManager.Instance.SetDrawCount(_drawCount, _lineCount, GetGrade());
        }
    }

    private void Complete()
    {
        // Closing first stops this from running again on later frames.
        _isOpen = false;

        if (_tutorial != null)
        {
            _tutorial.TutorialClear();
            return;
        }

        BoardResultGrade.Grade grade = GetGrade();
        // The coin reward depends on the grade.
        DataManager.Instance.PlayerData.IncreaseCoin(Constants.GetBoardRewardCoin(grade));
        _coinDropEffect.Set(grade);

        // The clone captures while the board's points and knots still exist. Quit then destroys
        // them and hides the board before PictureManager receives the grade.
        CompletePieceClone = Instantiate(CompletePieceClonePrefab);
        CompletePieceClone.Capture(CurPiece, GetBoardMin(), BoardSize * 0.5f);

        Quit();
        MakedObjectSingleton<PictureManager>.Instance.CompleteBoard(CurPiece, grade);
    }

    public void Quit()
    {
        Clear();
        gameObject.SetActive(false);
    }

    private void Clear()
    {
        foreach (GameObject point in _points)
        {
            Destroy(point);
        }

        foreach (List<GameObject> knots in _knots.Values)
        {
            foreach (GameObject knot in knots)
            {
                Destroy(knot);
            }
        }

        _points.Clear();
        _knots.Clear();
        _endPoints.Clear();
        _joinedCells.Clear();
        // _lines is replaced, not cleared, because Open stored the caller's own list, which a
        // Clear() call would empty.
        _lines = new List<StitchLine>();
        _drawLine = null;
        // _lineCount, _tutorial, Drawable and CurPiece are not reset here; Open sets the first
        // three again.
        _drawCount = 0;
        _isProtect = false;
        _isOpen = false;
        _guideCircle.Off();
    }

    public bool UseMagicItem_Protect()
    {
        // Protect works once per open board; a second use, or a closed board, returns false.
        if (!_isOpen || _isProtect)
            return false;

        _isProtect = true;
        UpdateDrawCount();
        MagicItemEffectManager.Instance.SetEffect_Protect();

        return true;
    }

    /// <summary>
    /// Joins every line along its own path without a draw; the board completes on the next frame.
    /// </summary>
    public bool UseMagicItem_PuzzleClear()
    {
        if (!_isOpen)
            return false;

        // Dropping the stroke first means Update will not run Release for it.
        _drawLine = null;
        _guideCircle.Off();

        // Joined lines, one-cell lines included, are disconnected before all lines are joined
        // again, so no knots from an earlier path are left behind.
        foreach (StitchLine line in _lines)
        {
            if (_knots.ContainsKey(line))
            {
                Disconnect(line);
            }
        }

        foreach (StitchLine line in _lines)
        {
            Join(line, line.Path);
        }

        MagicItemEffectManager.Instance.SetEffect_PuzzleClear();

        return true;
    }

    private Vector2 GetBoardMin()
    {
        // The board is centred on the origin: a 6 by 4 board runs from (-3,-2) to (3,2).
        return BoardSize * -0.5f;
    }

    public Vector3 GetCellPos(GridPoint cell)
    {
        Vector2 boardMin = GetBoardMin();
        // Row 0 is the top row: on a 4 by 4 board, the cell at row 0, column 0 lies at (-1.5,
        // 1.5).
        return new Vector3(boardMin.x + cell.col + 0.5f, -boardMin.y - cell.row - 0.5f, 0);
    }

    private GridPoint GetTouchCell()
    {
        Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 boardMin = GetBoardMin();

        // This inverts GetCellPos: on a 4 by 4 board, the point (-1.5, 1.5) gives row floor(2 -
        // 1.5) = 0 and column floor(-1.5 + 2) = 0.
        return new GridPoint(Mathf.FloorToInt(-boardMin.y - touchPos.y), Mathf.FloorToInt(touchPos.x - boardMin.x));
    }
}
