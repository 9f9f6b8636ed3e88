/*
 * Third tutorial on a 4 by 4 board with three lines handed to SetTutorial; clearing disables
 * drawing and advances to the next tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial_03 : TutorialBase
{
    public override void TutorialStart()
    {
        StitchLine line1 = new StitchLine();
        line1.StartPoint = new GridPoint(0, 0);
        line1.Path.Add(new GridPoint(0, 0));
        line1.Path.Add(new GridPoint(0, 1));
        line1.Path.Add(new GridPoint(0, 2));
        line1.EndPoint = new GridPoint(0, 2);
        line1.Color = Color.red;

        // Runs down the right-hand column, rows 0 to 3.
        StitchLine line2 = new StitchLine();
        line2.StartPoint = new GridPoint(0, 3);
        line2.Path.Add(new GridPoint(0, 3));
        line2.Path.Add(new GridPoint(1, 3));
        line2.Path.Add(new GridPoint(2, 3));
        line2.Path.Add(new GridPoint(3, 3));
        line2.EndPoint = new GridPoint(3, 3);
        line2.Color = Color.gray;

        // Snakes through columns 0 to 2 of rows 1 to 3, so together with the other two paths every
        // one of the sixteen cells is covered exactly once.
        StitchLine line3 = new StitchLine();
        line3.StartPoint = new GridPoint(1, 0);
        line3.Path.Add(new GridPoint(1, 0));
        line3.Path.Add(new GridPoint(1, 1));
        line3.Path.Add(new GridPoint(1, 2));
        line3.Path.Add(new GridPoint(2, 2));
        line3.Path.Add(new GridPoint(2, 1));
        line3.Path.Add(new GridPoint(2, 0));
        line3.Path.Add(new GridPoint(3, 0));
        line3.Path.Add(new GridPoint(3, 1));
        line3.Path.Add(new GridPoint(3, 2));
        line3.EndPoint = new GridPoint(3, 2);
        // Same gray as line2.
        line3.Color = Color.gray;

        List<StitchLine> list = new List<StitchLine>();

        list.Add(line1);
        list.Add(line2);
        list.Add(line3);

        // Four columns by four rows.
        SetTutorial(new Vector2(4, 4), list);
    }

    public override void TutorialClear()
    {
        SetDrawableState(false);
        TutorialManager.Instance.NextTutorial();
    }
}
