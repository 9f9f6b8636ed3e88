/*
 * First tutorial: a one-row board four cells wide with a single blue line across all four cells;
 * clearing it turns drawing off and moves on to the next tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial_01 : TutorialBase
{
    public override void TutorialStart()
    {
        StitchLine line = new StitchLine();
        line.StartPoint = new GridPoint(0, 0);
        line.Path.Add(new GridPoint(0, 0));
        line.Path.Add(new GridPoint(0, 1));
        line.Path.Add(new GridPoint(0, 2));
        line.Path.Add(new GridPoint(0, 3));
        line.EndPoint = new GridPoint(0, 3);
        line.Color = new Color(0, 0.5f, 1);

        List<StitchLine> list = new List<StitchLine>();
        list.Add(line);

        // The Vector2 is columns by rows, matching cells up to column 3 in row 0.
        SetTutorial(new Vector2(4, 1), list);
    }

    public override void TutorialClear()
    {
        SetDrawableState(false);
        TutorialManager.Instance.NextTutorial();
    }
}
