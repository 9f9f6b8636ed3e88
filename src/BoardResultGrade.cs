/// <summary>
/// A solved board's grade from its draws. The values are the grade's score: each piece is worth at
/// most 3.
/// </summary>
public static class BoardResultGrade
{
    public enum Grade
    {
        C = 0,
        B = 1,
        A = 2,
        S = 3,
    }

    /// <summary>
    /// S when the draws are at most the lines to draw, A up to one and a half times, B up to twice,
    /// C past that.
    /// </summary>
    public static Grade GetGrade(int drawCount, int lineCount)
    {
        if (drawCount <= lineCount)
            return Grade.S;

        if (drawCount * 2 <= lineCount * 3)
            return Grade.A;

        if (drawCount <= lineCount * 2)
            return Grade.B;

        return Grade.C;
    }
}
