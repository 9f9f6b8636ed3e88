/*
 * Holds the player's settings and stores them with ES3 under the GameOptionData key. Load returns
 * the stored copy, or creates, saves and returns defaults.
 */
using UnityEngine;

public class GameOptionData
{
    public bool BGM;
    public bool Sound;
    public bool Vibration;
    public bool GuideCircle;

    public bool RemoveAds;

    /// <summary>
    /// By default sound, vibration and the guide options are on, and ads are not removed.
    /// </summary>
    public GameOptionData()
    {
        BGM = true;
        Sound = true;
        Vibration = true;
        GuideCircle = true;
        RemoveAds = false;
    }

    public void Save()
    {
        ES3.Save<GameOptionData>("GameOptionData", this);
    }

    public static GameOptionData Load()
    {
        if (ES3.KeyExists("GameOptionData")) return ES3.Load<GameOptionData>("GameOptionData");

        GameOptionData tmp = new GameOptionData();
        tmp.Save();

        return tmp;
    }

    public void SetBGM(bool isOn)
    {
        // The save is skipped when the value does not change.
        if (BGM == isOn) return;

        BGM = isOn;

        Save();
    }

    public void SetSound(bool isOn)
    {
        if (Sound == isOn) return;

        Sound = isOn;

        Save();
    }

    public void SetVibration(bool isOn)
    {
        if (Vibration == isOn) return;

        Vibration = isOn;

        Save();
    }

    public void SetGuideCircle(bool isOn)
    {
        if (GuideCircle == isOn) return;

        GuideCircle = isOn;

        Save();
    }

    public void SetRemoveAds()
    {
        // This is one-way: nothing here sets RemoveAds back to false. AdsManager checks it before
        // showing display ads.
        RemoveAds = true;

        Save();
    }
}
