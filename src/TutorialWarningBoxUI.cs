/*
 * Shows a localized save warning and hides the OK button for three seconds, so it cannot be
 * dismissed sooner.
 */
using UnityEngine;
using System.Collections;
using SA.GoogleDoc;

public class TutorialWarningBoxUI : MonoBehaviour
{
    public UILabel WarningText;
    public UIButton OKButton;

    // Use this for initialization
    public void Start ()
    {
        WarningText.text = Localization.GetLocalizedString("game_save_warning");
        OKButton.gameObject.SetActive(false);
        // Clicking OK hides this box's GameObject.
        OKButton.onClick.Add (new EventDelegate (this, "OnClickOKButton"));

        // Starting the coroutine by name means the string must match the WarningBoxProc method.
        StartCoroutine ("WarningBoxProc");
    }

    public IEnumerator WarningBoxProc()
    {
        yield return new WaitForSeconds (3f);

        OKButton.gameObject.SetActive(true);
    }
    
    public void OnClickOKButton()
    {
        this.gameObject.SetActive (false);
    }
}
