/*
 * Confirmation dialog for resetting the current puzzle. Set shows it with a localized warning and
 * turns off the pan camera. Yes resets the picture data, and both answers close it, which turns
 * the camera back on.
 */
using UnityEngine;

public class PuzzleResetUI : MonoBehaviour
{
    public UILabel WarningText;

    public void Set()
    {
        gameObject.SetActive(true);

        MakedObjectSingleton<PictureManager>.Instance.SetActivePanCamera(false);

        WarningText.text = SA.GoogleDoc.Localization.GetLocalizedString("warning_reset_puzzle");
    }

    public void Close()
    {
        gameObject.SetActive(false);

        MakedObjectSingleton<PictureManager>.Instance.SetActivePanCamera(true);
    }

    public void OnClickYes()
    {
        MakedObjectSingleton<PictureManager>.Instance.ResetPictureData();
        Close();
    }

    public void OnClickNo()
    {
        Close();
    }
}
