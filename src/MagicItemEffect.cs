/*
 * Base for effects that play themselves: subclasses supply PlayEffectProc, and PlayEffect starts
 * it as a coroutine by name.
 */
using UnityEngine;
using System.Collections;

public abstract class MagicItemEffect : MonoBehaviour
{
    public abstract IEnumerator PlayEffectProc();

    public void PlayEffect()
    {
        StartCoroutine("PlayEffectProc");
    }
}
