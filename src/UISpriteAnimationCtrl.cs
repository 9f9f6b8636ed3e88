using System.Collections;
using UnityEngine;

/// <summary>
/// Plays SpriteNames in turn on the UISprite, FrameTimeSec each, until the object is turned off.
/// </summary>
public class UISpriteAnimationCtrl : MonoBehaviour
{
    public string[] SpriteNames;
    public float FrameTimeSec = 0.1f;

    public void Play()
    {
        StartCoroutine("PlayProc");
    }

    IEnumerator PlayProc()
    {
        UISprite sprite = GetComponent<UISprite>();

        for (int i = 0; ; i = (i + 1) % SpriteNames.Length)
        {
            sprite.spriteName = SpriteNames[i];
            yield return new WaitForSeconds(FrameTimeSec);
        }
    }
}
