using System.Collections.Generic;
using UnityEngine;

public static class UTIL
{
    /// <summary>
    /// Fisher-Yates shuffle in place.
    /// </summary>
    public static void ShuffleList<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }

    public static void ShuffleArray<T>(T[] array)
    {
        for (int i = array.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T tmp = array[i];
            array[i] = array[j];
            array[j] = tmp;
        }
    }

    /// <summary>
    /// Reads the screen rectangle between two world points, as Camera.main shows them, into a new
    /// texture.
    /// </summary>
    public static Texture2D CaptureScreen(Vector3 worldMin, Vector3 worldMax)
    {
        Vector3 min = Camera.main.WorldToScreenPoint(worldMin);
        Vector3 max = Camera.main.WorldToScreenPoint(worldMax);
        int width = (int)(max.x - min.x);
        int height = (int)(max.y - min.y);

        Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(min.x, min.y, width, height), 0, 0);
        texture.Apply();

        return texture;
    }
}
