/*
 * Runs a picture draw in which the player spends a ticket. Open resets the view and shows the draw
 * button only when the ticket count is above zero; otherwise it shows the other button. The draw
 * button starts the GatchaProc coroutine. That coroutine asks DataManager for a picture, records
 * the purchase, plays the machine animation and sounds, then shows the picture's grade. After the
 * result, any left click closes the dialog.
 */
using UnityEngine;
using System.Collections;

public class PictureGatchaDialog : MonoBehaviour
{
    public UISpriteAnimationCtrl GatchaMachineSprite;
    public UIButton GatchaButton;
    public GameObject NotGatchaButton;
    public UIButton CloseButton;
    public UISprite GradeSprite;

    /// <summary>
    /// Set true only at the end of a draw, and cleared by Reset; while true, Update closes the
    /// dialog on any left click.
    /// </summary>
    bool _useClose;

    public void Start()
    {
        // These delegates bind by method name, so renaming Close or StartGatcha silently breaks
        // the buttons.
        CloseButton.onClick.Add(new EventDelegate(this, "Close"));
        GatchaButton.onClick.Add(new EventDelegate(this, "StartGatcha"));
    }

    public void Update()
    {
        if (_useClose == false)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            Close();
        }
    }

    public void Open()
    {
        Reset();
        gameObject.SetActive(true);

        if (SimpleSingleton<DataManager>.Instance.PlayerData.GetTicket() > 0)
        {
            GatchaButton.gameObject.SetActive(true);
            NotGatchaButton.SetActive(false);
        }
        else
        {
            GatchaButton.gameObject.SetActive(false);
            NotGatchaButton.SetActive(true);
        }
    }

    public void Reset()
    {
        GatchaMachineSprite.gameObject.SetActive(true);
        CloseButton.gameObject.SetActive(true);
        GatchaButton.gameObject.SetActive(false);
        NotGatchaButton.SetActive(false);
        GradeSprite.gameObject.SetActive(false);

        _useClose = false;
    }

    public void StartGatcha()
    {
        StartCoroutine("GatchaProc");
    }

    public IEnumerator GatchaProc()
    {
        // Exits without any effect when the ticket count is below 1.
        if (SimpleSingleton<DataManager>.Instance.PlayerData.GetTicket() < 1)
        {
            yield break;
        }

        PictureData data = new PictureData();
        // When no picture is left, an alert shows and no ticket is spent, since the purchase comes
        // after this check.
        if (false == SimpleSingleton<DataManager>.Instance.GetGatchaPicture(ref data))
        {
            MakedObjectSingleton<MainUIManager>.Instance.OpenAlertDialog(SA.GoogleDoc.Localization.GetLocalizedString("no_more_picture_to_get"));
            yield break;
        }

        SimpleSingleton<DataManager>.Instance.PlayerData.PurchaseGatcha(data.Id);

        // The close button stays hidden until the result appears.
        CloseButton.gameObject.SetActive(false);

        GradeSprite.gameObject.SetActive(false);
        GatchaButton.gameObject.SetActive(false);
        GatchaMachineSprite.Play();

        SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_GATCHA_START);

        // Timeline: the start sound plays at 0 s, the machine sound at 0.5 s, and the result at
        // 2.5 s.
        yield return new WaitForSeconds(0.5f);

        SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_GATCHA_MACHINE);

        yield return new WaitForSeconds(2f);
        GatchaMachineSprite.gameObject.SetActive(false);
        CloseButton.gameObject.SetActive(true);
        GradeSprite.gameObject.SetActive(true);
        GradeSprite.spriteName = Constants.GetGradeSprite(data.Grade);

        SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_GATCHA_RESULT);

        MakedObjectSingleton<MainUIManager>.Instance.AddPictureListData(data.Id);
        FirstPuzzlePlayGuideIcon.IsShow = true;

        // Set last so that clicks during the animation cannot close the dialog.
        _useClose = true;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
