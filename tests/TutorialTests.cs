/*
 * Drives the tutorial scene end to end: the save warning shows no OK button for three seconds,
 * then four boards of growing size are each cleared by drawing every line, after which the
 * completion notice, sound and effect appear and the scene returns to Main.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class TutorialTests
{
    [Fact]
    public void Tutorial_WarnsThenLeadsThroughItsFourBoardsToMain()
    {
        Start("Tutorial");
        Assert.Equal(Localized("game_save_warning"), Text("WarningText"));
        Assert.Null(Find("OKButton"));
        Wait(3);
        Click("OKButton");
        Assert.Null(Find("TutorialWarningBoxUI"));

        foreach (var size in new[] { new Vector2(4, 1), new Vector2(4, 2), new Vector2(4, 4), new Vector2(6, 6) })
        {
            Assert.Equal(size, BoardManager.Instance.BoardSize);
            DrawAllLines();
        }

        Assert.False(BoardManager.Instance.Drawable);
        Wait(1.2f);
        Assert.Equal(Localized("end_tutorial"), Text("NoticeText"));
        Assert.Contains("plays SFX_COMPLETEPICTURE", Log.ToString());
        Wait(1);
        Assert.NotNull(Find("CompleteEffect"));
        Wait(3);
        Assert.Equal("Main", Engine.SceneName);
    }

    [Fact]
    public void Tutorial_StrokeThatMisses_DoesNotClear()
    {
        Start("Tutorial");
        var line = Lines.Single();

        // Tracing only the first three points of the path must leave that same line in place with
        // Knots still zero.
        Draw(line.Path.Take(3));

        Assert.Same(line, Lines.Single());
        Assert.Equal(0, Knots);
    }
}
