/*
 * Spawns a new copy of the assigned Protect or PuzzleClear effect prefab on each call. Playback
 * and cleanup are left to the spawned object.
 */
using UnityEngine;

public class MagicItemEffectManager : MakedObjectSingleton<MagicItemEffectManager>
{
    public MagicItemEffect PuzzleClear;
    public MagicItemEffect Protect;

    public void SetEffect_Protect()
    {
        Instantiate(Protect.gameObject);
    }

    public void SetEffect_PuzzleClear()
    {
        Instantiate(PuzzleClear.gameObject);
    }
}
