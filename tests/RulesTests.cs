/*
 * Checks the grading rules and piece saving: board grades come from the draw count against the
 * line count, picture grades come from the per-piece scores in ClearPieces, and completed pieces
 * are reloaded from saved player data.
 */
using System.Linq;
using Xunit;
using static Game;

public class RulesTests
{
    /// <summary>
    /// With four lines, an exact match grades S, one or two extra draws grade A, three or four
    /// grade B, and five grade C.
    /// </summary>
    [Theory]
    [InlineData(4, 4, BoardResultGrade.Grade.S)]
    [InlineData(5, 4, BoardResultGrade.Grade.A)]
    [InlineData(6, 4, BoardResultGrade.Grade.A)]
    [InlineData(7, 4, BoardResultGrade.Grade.B)]
    [InlineData(8, 4, BoardResultGrade.Grade.B)]
    [InlineData(9, 4, BoardResultGrade.Grade.C)]
    public void BoardGrade_FollowsDrawsAgainstLines(int draws, int lines, BoardResultGrade.Grade grade)
    {
        Assert.Equal(grade, BoardResultGrade.GetGrade(draws, lines));
    }

    [Theory]
    [InlineData("", false, 3, 3)]
    [InlineData("S", true, 3, 3, 3, 2)]
    [InlineData("A", true, 3, 3, 2, 1)]
    [InlineData("B", true, 3, 0)]
    [InlineData("C", true, 1, 1)]
    public void PictureGrade_FollowsTheScoreOfItsPieces(string grade, bool cleared, params int[] pieces)
    {
        var info = new HasPictureInfo("00001") { IsCleared = cleared };
        for (int i = 0; i < pieces.Length; i++) info.ClearPieces.Add(new GridPoint(i, 0), pieces[i]);

        Assert.Equal(grade, info.GetCompleteGrade());
    }

    [Fact]
    public void CompletedPieces_SurviveTheSave_AndAnInvalidPieceIsNotKept()
    {
        Start();
        Player.AddPicture("00001");

        Player.CompletePiece("00001", new GridPoint(2, 1), BoardResultGrade.Grade.A);
        Player.CompletePiece("00001", new GridPoint(3, 0), BoardResultGrade.Grade.S);

        var pieces = PlayerData.Load().HasPictures["00001"].ClearPieces;
        // Grade A is read back as score 2, and only the piece at (2, 1) is kept.
        Assert.Equal(2, pieces[new GridPoint(2, 1)]);
        Assert.Single(pieces);
    }
}
