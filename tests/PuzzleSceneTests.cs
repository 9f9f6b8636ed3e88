/*
 * Plays scene PicturePuzzle: the picture split into pieces, the board of stitch lines a hidden
 * piece opens, drawing those lines, grading and rewards, and the back, reset, share and magic item
 * controls. Facts open a picture with Game.OpenPicture, tap pieces by grid position, drag across
 * board cells with Game.Draw and advance engine time with Wait so delayed steps run. Results come
 * from piece states, BoardManager's lines, label texts, the captured log and PlayerData loaded
 * back from ES3.
 */
using System.IO;
using Example;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class PuzzleSceneTests
{
    static PicturePiece Piece(int row, int col) => PictureManager.Instance.GetPiece(new GridPoint(row, col));

    static Camera Camera => UnityEngine.Camera.main;

    [Fact]
    public void Picture_BuildsItsPieces_OpensSavedOnes_PansZooms_AndOpensATappedPiecesBoard()
    {
        Start();
        Player.AddPicture("00001");
        Player.CompletePiece("00001", new GridPoint(1, 1), BoardResultGrade.Grade.B);
        OpenPicture("00001");

        // 12x18 pixels on 6x6 boards: 3 rows of 2 pieces.
        Assert.Equal(6, Engine.Objects.Count(go => go.GetComponent<PicturePiece>() != null));
        Assert.Equal(PicturePiece.STATE.OPEN, Piece(1, 1).State);
        Assert.Equal(PicturePiece.STATE.HIDE, Piece(0, 0).State);
        Assert.Contains("plays BGM_6X6PUZZLE", Log.ToString());

        // An open piece opens no board.
        TapPiece(1, 1);
        Assert.False(BoardManager.Instance.gameObject.activeSelf);

        // A drag from a hidden piece pans and opens no board.
        var pan = Camera.GetComponent<ZoomPanCamera>();
        // The pointer moves by (+0.03,-0.02) and the camera by the opposite, ending at
        // (-0.03,0.02) from a start at (0,0,-10).
        Host.Drag(-0.03f, 0.06f, 0, 0.04f);
        Assert.Equal(new Vector3(-0.03f, 0.02f, -10), Camera.transform.position);
        Assert.False(BoardManager.Instance.gameObject.activeSelf);
        // A drag of a whole unit to the right would carry the camera far left; it stops where the
        // view's left edge, orthographicSize times aspect from the centre, meets LeftBoundary.
        Host.Drag(0, 0, 1, 1);
        Assert.True(Camera.transform.position.x >= pan.LeftBoundary + Camera.orthographicSize * Camera.aspect - 1e-5f);

        // A large scroll one way leaves the view the full height between the boundaries, and the
        // other way at ZoomInLimitSize.
        Host.Run("scroll -100");
        Assert.Equal((pan.TopBoundary - pan.BottomBoundary) * 0.5f, Camera.orthographicSize, 5);
        Host.Run("scroll 100");
        Assert.Equal(pan.ZoomInLimitSize, Camera.orthographicSize, 5);

        // After the pan, one tap on another hidden piece, away from the pan's press, opens its board.
        TapPiece(1, 0);
        Assert.True(BoardManager.Instance.gameObject.activeSelf);
        Assert.False(PictureManager.Instance.gameObject.activeSelf);
        Assert.Equal(new GridPoint(1, 0), BoardManager.Instance.CurPiece);
        // The lines of a 6x6 board together cover all 36 cells.
        Assert.Equal(36, Lines.Sum(l => l.Path.Count));
    }

    [Fact]
    public void Board_SolvedByDragging_OpensAndSavesThePiece_PaysCoins_AndShowsTheResult()
    {
        Start();
        var id = StripedPicture();
        OpenPicture(id);
        TapPiece(0, 0);
        // Lines of one cell need no drawing; the label shows the rest in two digits.
        var toDraw = Lines.Count(l => l.Path.Count > 1);
        Assert.Equal(toDraw.ToString("00"), Text("DrawCount"));

        DrawAllLines();

        // A clean solve grades S, pays that grade's coins and closes the board, leaving
        // CompletePieceClone set.
        Assert.Equal(Constants.GetBoardRewardCoin(BoardResultGrade.Grade.S), Player.GetCoin());
        Assert.False(BoardManager.Instance.gameObject.activeSelf);
        Assert.NotNull(BoardManager.Instance.CompletePieceClone);
        // After 2 seconds the piece is open and the S grade is saved as its number. The 4 below is
        // the 5 starting tickets less the one the custom save took.
        Wait(2);
        Assert.Equal(PicturePiece.STATE.OPEN, Piece(0, 0).State);
        Assert.Equal((int)BoardResultGrade.Grade.S, ES3.Load<PlayerData>("PlayerData").HasPictures[id].ClearPieces[new GridPoint(0, 0)]);
        Assert.Contains("[ad] interstitial", Log.ToString());

        // The whole picture is done: a ticket, once, and the result.
        Assert.Equal(4 + Constants.GetRewardTicket(), Player.GetTicket());
        Wait(4);
        Assert.NotNull(Find("RewardTicketLabel"));
        Assert.Equal("S", Text("CompleteGradeLabel"));
        Assert.Equal("100.0", Text("CompletePercentLabel"));

        // Reset and solved again: the result, without a ticket.
        Wait(3);
        Click("ResetButton");
        Click("ResetYesButton");
        TapPiece(0, 0);
        DrawAllLines();
        // Six seconds covers the 2 for the piece to open and the 4 the result took above.
        Wait(6);
        Assert.Equal(4 + Constants.GetRewardTicket(), Player.GetTicket());
        Assert.Null(Find("RewardTicketLabel"));
        Assert.Equal("S", Text("CompleteGradeLabel"));

        // Completed with no clone of a solved board: the piece opens and the picture takes input again.
        Start();
        OpenPicture("00001");
        PictureManager.Instance.CompleteBoard(new GridPoint(0, 0), BoardResultGrade.Grade.A);
        Wait(2);
        Assert.Equal(PicturePiece.STATE.OPEN, Piece(0, 0).State);
        Assert.NotNull(Find("BackButton"));
    }

    [Fact]
    public void Board_RefusesWrongLengthOrEnd_TakesOffAPressedLine_AndGradesByDraws()
    {
        Start();
        OpenPicture(StripedPicture());
        TapPiece(0, 0);
        var lines = Lines.Where(l => l.Path.Count > 1).ToList();
        var ends = Lines.SelectMany(l => new[] { l.StartPoint, l.EndPoint }).ToList();
        // A line whose next-to-last cell has a free neighbour that is no end point.
        var (line, wrongEnd) = lines.SelectMany(l => GridPoint.DirectionPoint.Select(d => (l, cell: l.Path[l.Path.Count - 2] + d)))
            .First(c => c.cell.row >= 0 && c.cell.row < 6 && c.cell.col >= 0 && c.cell.col < 6 && !ends.Contains(c.cell) && !c.l.Path.Contains(c.cell));
        // Each accepted line adds one knot per cell of its path, as checked below, so an unchanged
        // count shows a draw was refused.
        int knots = Knots;

        // Stopping one cell short, then turning into a free cell, both fail, yet each is counted
        // as a draw: the label falls by two.
        Draw(line.Path.Take(line.Path.Count - 1));
        Draw(line.Path.Take(line.Path.Count - 1).Append(wrongEnd));
        Assert.Equal(knots, Knots);
        Assert.Equal((lines.Count - 2).ToString("00"), Text("DrawCount"));

        Draw(line.Path);
        Assert.Equal(knots + line.Path.Count, Knots);
        // Drawing only the first cell of a drawn line takes it off, removing its knots and playing
        // the disconnect sound.
        Draw(line.Path.Take(1));
        Assert.Equal(knots, Knots);
        Assert.Contains("plays SFX_DISCONNECT_DRAWLINE", Log.ToString());

        // 4 draws, as many dropped ones as lines, then the lines: past twice the lines is C.
        for (int i = 0; i < lines.Count; i++) Draw(line.Path.Take(1));
        DrawAllLines();
        // Only the striped picture is owned, so Single reaches its saved grade.
        Assert.Equal((int)BoardResultGrade.Grade.C, Player.HasPictures.Values.Single().ClearPieces[new GridPoint(0, 0)]);
    }

    [Fact]
    public void BackAndEscape_LeaveTheBoardThenThePicture()
    {
        Start();
        OpenPicture("00001");
        TapPiece(0, 0);

        // Back closes the board and shows the picture again with its share control.
        Click("BackButton");
        Assert.False(BoardManager.Instance.gameObject.activeSelf);
        Assert.True(PictureManager.Instance.gameObject.activeSelf);
        Assert.NotNull(Find("ShareButton"));

        // Escape with no board open leaves for Main.
        Host.Run("key escape");
        Assert.Equal("Main", Engine.SceneName);
    }

    [Fact]
    public void Reset_AsksThenClearsTheSavedPiecesAndHidesThem()
    {
        Start();
        Player.AddPicture("00001");
        Player.CompletePiece("00001", new GridPoint(0, 1), BoardResultGrade.Grade.A);
        OpenPicture("00001");

        // No leaves the saved piece open; Yes hides it, empties its saved pieces and closes the
        // reset panel.
        Click("ResetButton");
        Assert.Equal(Localized("warning_reset_puzzle"), Text("WarningText"));
        Click("ResetNoButton");
        Assert.Equal(PicturePiece.STATE.OPEN, Piece(0, 1).State);

        Click("ResetButton");
        Click("ResetYesButton");
        Assert.Equal(PicturePiece.STATE.HIDE, Piece(0, 1).State);
        Assert.Empty(ES3.Load<PlayerData>("PlayerData").HasPictures["00001"].ClearPieces);
        Assert.Null(Find("PuzzleResetUI"));
    }

    [Fact]
    public void Share_ShowsTheCaptureAtMost800_AndHandsItOn()
    {
        Start();
        OpenPicture("00001");

        Click("ShareButton");
        var shot = Find("ScreenShot").GetComponent<UITexture>();
        // The capture shown is scaled so its longer side is 800, and panning stays off until the
        // share view closes.
        Assert.Equal(800, System.Math.Max(shot.width, shot.height));
        Assert.False(Camera.GetComponent<ZoomPanCamera>().AllowPan);

        Click("ShareSendButton");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "share.png")));
        Click("ShareCloseButton");
        Assert.True(Camera.GetComponent<ZoomPanCamera>().AllowPan);
    }

    [Fact]
    public void MagicItems_ProtectMakesDrawsInfinite_PuzzleClearSolves_EachTakesOne()
    {
        Start();
        OpenPicture("00001");

        // No board open: nothing is used.
        PuzzleUIManager.Instance.OnClickMagicItem_PuzzleClear();
        Assert.Equal(5, Player.GetMagicItem_PuzzleClear());

        TapPiece(0, 0);
        // The second Protect click uses no second item: 10 becomes 9 and one effect exists.
        Click("ProtectButton");
        Click("ProtectButton");
        Assert.Equal(9, Player.GetMagicItem_Protect());
        Assert.Equal("∞", Text("DrawCount"));
        Assert.Equal("9", Text("MagicItem_ProtectCount"));
        Assert.Single(Engine.Objects, go => go.name == "ProtectEffect(Clone)");

        // Many wrong draws still grade S under Protect.
        var line = Lines.First(l => l.Path.Count > 1);
        for (int i = 0; i < 30; i++) Draw(line.Path.Take(1));
        // PuzzleClear solves the open board at once, taking one of the 5.
        Click("PuzzleClearButton");
        Assert.Equal(4, Player.GetMagicItem_PuzzleClear());
        Assert.False(BoardManager.Instance.gameObject.activeSelf);
        Assert.Equal((int)BoardResultGrade.Grade.S, Player.HasPictures["00001"].ClearPieces[new GridPoint(0, 0)]);

        // None left: nothing.
        Wait(2);
        TapPiece(0, 1);
        Player.IncreaseMagicItem_Protect(-9);
        // With no Protect left the click changes nothing: the label shows the lines to draw, not
        // ∞.
        Click("ProtectButton");
        Assert.Equal($"{Lines.Count(l => l.Path.Count > 1):00}", Text("DrawCount"));
    }
}
