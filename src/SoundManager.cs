/*
 * Persistent sound player with one AudioSource for one-shot effects and a second, looping one at
 * 0.7 volume for music. The player's sound and music options are checked at call time, and each
 * clip array is indexed by its enum's numeric value, so clip order must follow the enums.
 */
using UnityEngine;

public class SoundManager : MakedObjectSingleton_DontDestroy<SoundManager>
{
    public enum BGM_SOUND
    {
        /// <summary>
        /// No music playing; the other values index _bgmClips from 0.
        /// </summary>
        NONE = -1,
        BGM_MAINMENU = 0,
        BGM_6X6PUZZLE ,
        BGM_8X8PUZZLE ,
        BGM_10X10PUZZLE ,
        BGM_12X12PUZZLE ,
    }

    public AudioClip[] _bgmClips;
    public AudioClip[] _sfxClips;

    private AudioSource _audio;
    private AudioSource _bgm;
    private BGM_SOUND _curBGM = BGM_SOUND.NONE;

    public enum SFX_SOUND
    {
        SFX_BUTTON_1, SFX_BUTTON_2,
        SFX_ALARM_1,
        SFX_CATMEOW_1,
        SFX_CONNECT_DRAWLINE,
        SFX_DISCONNECT_DRAWLINE,
        SFX_CLEARPIECE, SFX_COMPLETEPICTURE,
        SFX_COIN_1, SFX_COIN_2, SFX_COIN_3, SFX_PURCHASE,
        SFX_GATCHA_START, SFX_GATCHA_MACHINE, SFX_GATCHA_RESULT
    }

    public override void Awake()
    {
        base.Awake();

        _audio = gameObject.AddComponent<AudioSource>();
        _bgm = gameObject.AddComponent<AudioSource>();

        _bgm.loop = true;
        _bgm.volume = 0.7f;
    }

    public void PlaySound(SFX_SOUND sound, float volume)
    {
        if (!DataManager.Instance.GameOptionData.Sound)
        {
            return;
        }

        _audio.PlayOneShot(_sfxClips[(int)sound], volume);
    }

    public void PlaySound(SFX_SOUND sound)
    {
        PlaySound(sound, 1f);
    }

    public void PlayBGM(BGM_SOUND bgm)
    {
        // Asking for the track already playing does not restart it.
        if (_curBGM == bgm)
        {
            return;
        }
        _bgm.Stop();
        _curBGM = BGM_SOUND.NONE;

        // With music turned off the current track stays NONE, so a later request for the same
        // track is tried again.
        if (!DataManager.Instance.GameOptionData.BGM)
        {
            return;
        }

        _curBGM = bgm;
        _bgm.clip = _bgmClips[(int)bgm];
        _bgm.Play();
    }

    public void StopBGM()
    {
        if (_curBGM == BGM_SOUND.NONE)
        {
            return;
        }

        _bgm.Stop();
        _curBGM = BGM_SOUND.NONE;
    }
}
