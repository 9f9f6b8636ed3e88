/*
 * Last tutorial: a 6 by 6 board described by eleven lines, several only one cell long with the
 * same start and end point, and several sharing a colour. The paths together cover all thirty-six
 * cells exactly once. Clearing runs a timed finish: drawing off, a localized end notice with the
 * picture-complete sound, the complete effect, and after five seconds in all the move to the next
 * tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SA.GoogleDoc;

public class Tutorial_04 : TutorialBase
{
    public override void TutorialStart()
    {
        // Runs down column 0 from row 0 to row 5, then steps right to (5, 1).
        StitchLine line1 = new StitchLine();
        line1.StartPoint = new GridPoint(0, 0);
        line1.Path.Add(new GridPoint(0, 0));
        line1.Path.Add(new GridPoint(1, 0));
        line1.Path.Add(new GridPoint(2, 0));
        line1.Path.Add(new GridPoint(3, 0));
        line1.Path.Add(new GridPoint(4, 0));
        line1.Path.Add(new GridPoint(5, 0));
        line1.Path.Add(new GridPoint(5, 1));
        line1.EndPoint = new GridPoint(5, 1);
        // Colours are RGB fractions with alpha left at 1.
        line1.Color = new Color(0.35f, 0.84f, 0.88f);

        StitchLine line2 = new StitchLine();
        // Runs down column 1 to row 3, steps into column 2 and ends at row 4.
        line2.StartPoint = new GridPoint(0, 1);
        line2.Path.Add(new GridPoint(0, 1));
        line2.Path.Add(new GridPoint(1, 1));
        line2.Path.Add(new GridPoint(2, 1));
        line2.Path.Add(new GridPoint(3, 1));
        line2.Path.Add(new GridPoint(3, 2));
        line2.Path.Add(new GridPoint(4, 2));
        line2.EndPoint = new GridPoint(4, 2);
        line2.Color = new Color(0.35f, 0.84f, 0.88f);

        StitchLine line3 = new StitchLine();
        // One-cell line: start, path and end are the same cell.
        line3.StartPoint = new GridPoint(4, 1);
        line3.Path.Add(new GridPoint(4, 1));
        line3.EndPoint = new GridPoint(4, 1);
        line3.Color = new Color(0.41f, 0.74f, 0.188f);

        StitchLine line4 = new StitchLine();
        line4.StartPoint = new GridPoint(5, 2);
        line4.Path.Add(new GridPoint(5, 2));
        line4.EndPoint = new GridPoint(5, 2);
        line4.Color = new Color(0.41f, 0.74f, 0.188f);

        StitchLine line5 = new StitchLine();
        // Runs down column 2 to row 2, then right along row 2 to column 4.
        line5.StartPoint = new GridPoint(0, 2);
        line5.Path.Add(new GridPoint(0, 2));
        line5.Path.Add(new GridPoint(1, 2));
        line5.Path.Add(new GridPoint(2, 2));
        line5.Path.Add(new GridPoint(2, 3));
        line5.Path.Add(new GridPoint(2, 4));
        line5.EndPoint = new GridPoint(2, 4);
        line5.Color = new Color(0.674f, 0.196f, 0.196f);

        StitchLine line6 = new StitchLine();
        line6.StartPoint = new GridPoint(0, 3);
        line6.Path.Add(new GridPoint(0, 3));
        line6.Path.Add(new GridPoint(0, 4));
        line6.Path.Add(new GridPoint(1, 4));
        line6.EndPoint = new GridPoint(1, 4);
        line6.Color = new Color(0.674f, 0.196f, 0.196f);

        StitchLine line7 = new StitchLine();
        // Single yellow cell between line5 and line6.
        line7.StartPoint = new GridPoint(1, 3);
        line7.Path.Add(new GridPoint(1, 3));
        line7.EndPoint = new GridPoint(1, 3);
        line7.Color = Color.yellow;

        StitchLine line8 = new StitchLine();
        line8.StartPoint = new GridPoint(3, 3);
        line8.Path.Add(new GridPoint(3, 3));
        line8.Path.Add(new GridPoint(4, 3));
        line8.Path.Add(new GridPoint(5, 3));
        line8.Path.Add(new GridPoint(5, 4));
        line8.EndPoint = new GridPoint(5, 4);
        line8.Color = new Color(0.41f, 0.74f, 0.188f);

        StitchLine line11 = new StitchLine();
        // Runs down column 5 to row 3, then turns into column 4 and ends at row 4.
        line11.StartPoint = new GridPoint(0, 5);
        line11.Path.Add(new GridPoint(0, 5));
        line11.Path.Add(new GridPoint(1, 5));
        line11.Path.Add(new GridPoint(2, 5));
        line11.Path.Add(new GridPoint(3, 5));
        line11.Path.Add(new GridPoint(3, 4));
        line11.Path.Add(new GridPoint(4, 4));
        line11.EndPoint = new GridPoint(4, 4);
        line11.Color = new Color(0.35f, 0.84f, 0.88f);

        StitchLine line12 = new StitchLine();
        line12.StartPoint = new GridPoint(4, 5);
        line12.Path.Add(new GridPoint(4, 5));
        line12.EndPoint = new GridPoint(4, 5);
        line12.Color = new Color(0.41f, 0.74f, 0.188f);

        StitchLine line13 = new StitchLine();
        line13.StartPoint = new GridPoint(5, 5);
        line13.Path.Add(new GridPoint(5, 5));
        line13.EndPoint = new GridPoint(5, 5);
        line13.Color = new Color(0.35f, 0.84f, 0.88f);

        List<StitchLine> list = new List<StitchLine>();

        list.Add(line1);
        list.Add(line2);
        list.Add(line3);
        list.Add(line4);
        list.Add(line5);
        list.Add(line6);
        list.Add(line7);
        list.Add(line8);
        list.Add(line11);
        list.Add(line12);
        list.Add(line13);

        // Six columns by six rows.
        SetTutorial(new Vector2(6, 6), list);
    }

    public override void TutorialClear()
    {
        // Started as a coroutine by name so the waits below can pace the ending.
        StartCoroutine("ClearProc");
    }
    IEnumerator ClearProc()
    {
        SetDrawableState(false);
        // Waits of 1 s, 1 s and 3 s let each step play before the next.
        yield return new WaitForSeconds(1f);
        TutorialManager.Instance.SetNotice(Localization.GetLocalizedString("end_tutorial"));
        SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_COMPLETEPICTURE);
        yield return new WaitForSeconds(1f);
        TutorialManager.Instance.SetCompleteEffect();
        yield return new WaitForSeconds(3f);
        TutorialManager.Instance.NextTutorial();
    }
}
