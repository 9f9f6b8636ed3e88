/*
 * Fades in from zero alpha over one second, then fades out over 0.75 s and destroys itself. Start
 * launches this, so instantiating the object is enough.
 */
using UnityEngine;
using System.Collections;

public class MagicItemEffect_Protect : MagicItemEffect
{
    public void Start()
    {
        PlayEffect();
    }

    public override IEnumerator PlayEffectProc()
    {
        iTween.ColorFrom(gameObject, iTween.Hash("a", 0.0f, "time", 1.0f, "easetype", iTween.EaseType.easeOutCubic));
        // Each wait matches its tween's time, so the fade-out starts only after the fade-in ends.
        yield return new WaitForSeconds(1.0f);
        iTween.ColorTo(gameObject, iTween.Hash("a", 0.0f, "time", 0.75f, "easetype", iTween.EaseType.easeOutCubic));
        yield return new WaitForSeconds(0.75f);
        Destroy(gameObject);
    }
}
