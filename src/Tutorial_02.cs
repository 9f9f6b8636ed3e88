/*
 * Second tutorial on a 4 by 2 board: a green line over the first three cells of row 0 and a yellow
 * line that turns down at column 3 and runs back along row 1, so the two paths cover all eight
 * cells once. Clearing disables drawing and advances.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tutorial_02 : TutorialBase
{
    public override void TutorialStart()
    {
        StitchLine line1 = new StitchLine();
        line1.StartPoint = new GridPoint(0, 0);
        line1.Path.Add(new GridPoint(0, 0));
        line1.Path.Add(new GridPoint(0, 1));
        line1.Path.Add(new GridPoint(0, 2));
        line1.EndPoint = new GridPoint(0, 2);
        line1.Color = Color.green;

        StitchLine line2 = new StitchLine();
        line2.StartPoint = new GridPoint(0, 3);
        line2.Path.Add(new GridPoint(0, 3));
        line2.Path.Add(new GridPoint(1, 3));
        line2.Path.Add(new GridPoint(1, 2));
        line2.Path.Add(new GridPoint(1, 1));
        line2.Path.Add(new GridPoint(1, 0));
        line2.EndPoint = new GridPoint(1, 0);
        line2.Color = Color.yellow;

        List<StitchLine> list = new List<StitchLine>();

        list.Add(line1);
        list.Add(line2);

        SetTutorial(new Vector2(4, 2), list);
    }

    public override void TutorialClear()
    {
        SetDrawableState(false);
        TutorialManager.Instance.NextTutorial();
    }
}
