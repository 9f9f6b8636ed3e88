// Stand-in for the ad (Unity Ads, Ultimate Mobile), share and vibration (Nice Vibrations) services:
// nothing is shown, shared or felt; each call logs what it would do.
using System;
using System.IO;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placement) => Debug.Log("[ad] " + placement);

        /// <summary>
        /// The ad always counts as watched to the end.
        /// </summary>
        public static void Show(string placement, ShowOptions options)
        {
            Show(placement);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

public static class UM_AdManager
{
    public static event Action OnInterstitialLoaded;
    public static event Action<int> OnInterstitialLoadFail;
    public static event Action OnInterstitialClosed;

    public static void Init() { }

    public static void ResetActions()
    {
        OnInterstitialLoaded = null;
        OnInterstitialLoadFail = null;
        OnInterstitialClosed = null;
    }

    public static void StartInterstitialAd()
    {
        Debug.Log("[ad] interstitial");
        OnInterstitialLoaded?.Invoke();
        OnInterstitialClosed?.Invoke();
    }
}

public static class UM_ShareUtility
{
    /// <summary>
    /// Writes the texture to share.png in Application.persistentDataPath.
    /// </summary>
    public static void ShareMedia(string title, string text, Texture2D texture)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        var path = Path.Combine(Application.persistentDataPath, "share.png");
        File.WriteAllBytes(path, texture.EncodeToPNG());
        Debug.Log("[share] " + path);
    }
}

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type) => Debug.Log("[haptic] " + type);
    }
}
