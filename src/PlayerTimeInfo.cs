/*
 * Records when a magic item video ad was last watched and reports how much cooldown is left.
 */
using System;

[Serializable]
public class PlayerTimeInfo
{
    public DateTime LatestMagicItemVideoAdsTime;

    public static PlayerTimeInfo GetDefaultInfo()
    {
        // Tick 0 is year 1, so a new player can watch at once.
        return new PlayerTimeInfo()
        {
            LatestMagicItemVideoAdsTime = new DateTime(0),
        };
    }

    public void UpdateMagicItemVideoAdsTime()
    {
        LatestMagicItemVideoAdsTime = DateTime.Now;
    }

    public bool IsShowableMagicItemVideoAds(out TimeSpan remainTime)
    {
        // For example, with a 600 s cooldown, a last watch at 10:00 and the time now 10:04,
        // remainTime is 6 minutes and the result is false. Uses local time.
        remainTime = LatestMagicItemVideoAdsTime.AddSeconds(Constants.MagicItemVideoAdsCoolTimeSec) - DateTime.Now;
        return remainTime.TotalSeconds <= 0;
    }
}
