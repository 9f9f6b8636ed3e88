/*
 * Tracks the player's progress on one owned picture: the grade of each completed piece keyed by
 * its grid cell, and whether the picture is cleared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class HasPictureInfo
{
    public string Id;
    public Dictionary<GridPoint, int> ClearPieces;
    public bool IsCleared;

    public HasPictureInfo(string id)
    {
        Id = id;
        IsCleared = false;
        ClearPieces = new Dictionary<GridPoint, int>();
    }

    public HasPictureInfo()
    { }

    public float GetCompleteScore()
    {
        if (!IsCleared) return 0.0f;

        // Each piece is scored out of 3. For example, grades 3, 2 and 1 give 6 / 9 = 0.667, and an
        // uncleared picture scores 0.
        int maxScore = ClearPieces.Count * 3;
        int score = 0;

        var curScoreArray = ClearPieces.Values.ToList();
        for (int i = 0; i < ClearPieces.Count; i++)
        {
            score += curScoreArray[i];
        }

        return (float)score / maxScore;
    }

    public string GetCompleteGrade()
    {
        if (!IsCleared) return string.Empty;

        return Constants.GetCompleteGrade(GetCompleteScore());
    }
}
