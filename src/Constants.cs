using UnityEngine;

public static class Constants
{
    // 커스텀 그림 추가 비용
    public const int AddCustomPicturePriceCoin = 100;
    public const int AddCustomPicturePriceTicket = 1;

    /// <summary>
    /// Share of OpenDisplayAds(options) calls that show an ad: 0.3 is about three in ten.
    /// </summary>
    public const float VideoAdsRatio = 0.3f;

    /// <summary>
    /// Seconds between two magic item videos.
    /// </summary>
    public const int MagicItemVideoAdsCoolTimeSec = 600;

    public const string PictureGradeSprite_Custom = "PictureGrade_Custom";

    /// <summary>
    /// Tickets paid once for a finished picture.
    /// </summary>
    public static int GetRewardTicket()
    {
        return 1;
    }

    /// <summary>
    /// Coins paid for a solved board.
    /// </summary>
    public static int GetBoardRewardCoin(BoardResultGrade.Grade grade)
    {
        switch (grade)
        {
            case BoardResultGrade.Grade.S:
                return 30;
            case BoardResultGrade.Grade.A:
                return 20;
            case BoardResultGrade.Grade.B:
                return 10;
            default:
                return 5;
        }
    }

    /// <summary>
    /// A picture's grade from its score of 0 to 1.
    /// </summary>
    public static string GetCompleteGrade(float score)
    {
        if (score >= 0.9f) return "S";
        if (score >= 0.7f) return "A";
        if (score >= 0.5f) return "B";

        return "C";
    }

    public static string GetGradeSprite(int grade)
    {
        return string.Format("PictureGrade_{0}", grade);
    }

    public static Color GetCompleteGradeTextColor(string grade)
    {
        switch (grade)
        {
            case "S":
                return new Color(1f, 0.8f, 0f);
            case "A":
                return new Color(1f, 0.4f, 0.4f);
            case "B":
                return new Color(0.3f, 0.6f, 1f);
            case "C":
                return Color.gray;
            default:
                return Color.white;
        }
    }
}
