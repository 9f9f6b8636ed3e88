using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tutorial step: a board with fixed lines, drawn by the player under the same rules as a
/// picture's board. TutorialClear runs when every line is joined.
/// </summary>
public abstract class TutorialBase : MonoBehaviour
{
    public abstract void TutorialStart();

    public abstract void TutorialClear();

    protected void SetTutorial(Vector2 size, List<StitchLine> lines)
    {
        BoardManager.Instance.Init(size);
        BoardManager.Instance.SetTutorialBoard(this, lines);
    }

    protected void SetDrawableState(bool isOn)
    {
        BoardManager.Instance.Drawable = isOn;
    }
}
