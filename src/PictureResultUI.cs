/*
 * Shows the completion screen for a finished picture. Set activates the panel, turns off the pan
 * camera and starts ResultProc. ResultProc counts the completion percent up frame by frame,
 * optionally slides in a ticket reward, reveals the grade, then calls Close after a few seconds.
 * Close hides the panel, calls OpenDisplayAds and turns the pan camera back on.
 */
using UnityEngine;
using System.Collections;

// 맞추기 끝난 그림을 보여주는 화면
public class PictureResultUI : MonoBehaviour
{
    public UILabel RewardTicketLabel;

    public UILabel CompletePercentLabel;
    public UILabel CompleteGradeLabel;

    HasPictureInfo _pictureInfo;

    public void Set(string pictureId, bool isGetTicket)
    {
        // Activated before StartCoroutine, which cannot run on an inactive object. The coroutine
        // is started by its name string, so renaming ResultProc breaks it.
        gameObject.SetActive(true);
        _pictureInfo = SimpleSingleton<DataManager>.Instance.PlayerData.HasPictures[pictureId];

        MakedObjectSingleton<PictureManager>.Instance.SetActivePanCamera(false);

        // 코루틴으로 구현.
        StartCoroutine("ResultProc", isGetTicket);
    }

    public IEnumerator ResultProc(bool isGetTicket)
    {
        CompleteGradeLabel.text = string.Empty;
        RewardTicketLabel.gameObject.SetActive(false);

        SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_COMPLETEPICTURE);

        //슬롯머신 처럼 완료율 채음.
        float curScore = 0.0f;
        float completeScore = _pictureInfo.GetCompleteScore() * 100.0f;

        CompletePercentLabel.text = "0%";

        // Adds 1.3 per frame until past the target, e.g. for 85 it stops after 66 frames at 85.8,
        // and the label is then set to the exact score.
        while (curScore <= completeScore)
        {
            curScore += 1.3f;
            CompletePercentLabel.text = curScore.ToString("0.0");

            yield return null;
        }

        if (curScore > completeScore)
        {
            CompletePercentLabel.text = completeScore.ToString("0.0");
        }

        if (isGetTicket)
        {
            RewardTicketLabel.gameObject.SetActive(true);

            Vector3 localPos = RewardTicketLabel.transform.localPosition;
            // MoveFrom starts the label 80 units lower and eases it back to its placed position
            // over 2 seconds.
            localPos.y -= 80.0f;

            iTween.MoveFrom(RewardTicketLabel.gameObject, iTween.Hash("position", localPos, "time", 2.0f, "easetype",
                iTween.EaseType.easeOutCubic, "islocal", true));

            SoundManager.Instance.PlaySound(SoundManager.SFX_SOUND.SFX_ALARM_1);
        }

        yield return new WaitForSeconds(1.0f);

        CompleteGradeLabel.text = _pictureInfo.GetCompleteGrade();
        CompleteGradeLabel.color = Constants.GetCompleteGradeTextColor(CompleteGradeLabel.text);

        yield return new WaitForSeconds(2.0f);

        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        SimpleSingleton<AdsManager>.Instance.OpenDisplayAds();
        MakedObjectSingleton<PictureManager>.Instance.SetActivePanCamera(true);
    }
}
