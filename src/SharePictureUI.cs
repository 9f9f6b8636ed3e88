/*
 * Preview dialog for sharing a captured picture. Set shows the screenshot scaled to at most 800
 * units on its longer side and turns off the pan camera. Share sends that texture through
 * UM_ShareUtility, and Close turns the camera back on.
 */
using UnityEngine;

// 퍼즐을 맞춘 이미지를 확인하고 SNS 공유하기를 보여주는 화면
public class SharePictureUI : MonoBehaviour
{
    public UITexture ScreenShotObj;

    int _screenShotMaxLength = 800;

    public void Set(Texture2D screenShot)
    {
        gameObject.SetActive(true);

        ScreenShotObj.mainTexture = screenShot;
        // For example, a 1080x1920 portrait shot is shown at 450x800.
        if (screenShot.width >= screenShot.height)
        {
            ScreenShotObj.width = _screenShotMaxLength;
            ScreenShotObj.height = (int)((float)_screenShotMaxLength * ((float)screenShot.height / (float)screenShot.width));
        }
        else
        {
            ScreenShotObj.width = (int)((float)_screenShotMaxLength * ((float)screenShot.width / (float)screenShot.height));
            ScreenShotObj.height = _screenShotMaxLength;
        }

        MakedObjectSingleton<PictureManager>.Instance.SetActivePanCamera(false);
    }

    public void Share()
    {
        // Reads the texture back from the widget, so it shares whatever Set last assigned.
        UM_ShareUtility.ShareMedia(string.Empty, string.Empty, (Texture2D)ScreenShotObj.mainTexture);
    }

    public void Close()
    {
        gameObject.SetActive(false);
        
        MakedObjectSingleton<PictureManager>.Instance.SetActivePanCamera(true);
    }
}
