/*
 * Modal yes/no prompt whose buttons run the caller's handlers, then Close.
 */
using UnityEngine;

public class YesNoAlertDialog : MonoBehaviour
{
    public UILabel Content;
    public UIButton YesButton;
    public UIButton NoButton;
	
    public void Open (string content, EventDelegate yesDelegate, EventDelegate noDelegate)
    {
        Content.text = content;
        this.gameObject.SetActive (true);

        if (yesDelegate != null) 
        {
            // Caller handlers are added before Close so they run before Close clears the lists.
            YesButton.onClick.Add (yesDelegate);
        }

        if (noDelegate != null)
        {
            NoButton.onClick.Add (noDelegate);
        }

        YesButton.onClick.Add (new EventDelegate (this, "Close"));
        NoButton.onClick.Add (new EventDelegate (this, "Close"));

    }
    
    /// <summary>
    /// Hides the dialog and clears both buttons' handlers so the next Open starts empty, then plays
    /// a button sound through the persistent SoundManager.
    /// </summary>
    public void Close()
    {
        this.gameObject.SetActive (false);

        YesButton.onClick.Clear ();
        NoButton.onClick.Clear ();

        MakedObjectSingleton_DontDestroy<SoundManager>.Instance.PlaySound (SoundManager.SFX_SOUND.SFX_BUTTON_2);
    }
}
