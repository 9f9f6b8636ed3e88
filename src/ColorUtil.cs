using System.Collections.Generic;
using System.Linq;
using UnityEngine;



public static class ColorUtil
{

	/// <summary>
	/// Sum of absolute RGB differences, from 0 to 3; alpha is ignored.
	/// </summary>
	public static float ColorDistance(Color color1, Color color2)
	{
		return Mathf.Abs(color1.r - color2.r) + Mathf.Abs(color1.g - color2.g) + Mathf.Abs(color1.b - color2.b);
	}

	/// <summary>
	/// Returns 0 for an empty palette; on ties the earliest index wins.
	/// </summary>
	public static int ClosestMatch(Color color, List<Color> palette)
	{
		int pos = 0;
		float distance = Mathf.Infinity;

		for (int i = 0; i < palette.Count; i++)
		{
			float color_distance = ColorDistance(color, palette[i]);
			if (color_distance < distance)
			{
				distance = color_distance;
				pos = i;
			}
		}

		return pos;
	}

	public static Texture2D ResizeTexture(Texture2D tex, int w, int h)
	{
		// The new texture has no mipmaps.
		Texture2D texResize = new Texture2D(w, h, tex.format, false);


		texResize.wrapMode = TextureWrapMode.Clamp;
		texResize.filterMode = FilterMode.Point;


		// Used only as a buffer of w*h entries to fill.
		Color[] texResizeColors = texResize.GetPixels(0);
		float texU = 1f / (float)w;
		float texV = 1f / (float)h;
		for (int i = 0; i < texResizeColors.Length; i++)
		{
			// Maps the index to row-major coordinates; with w=4, i=6 gives column 2, row 1, so
			// u=0.5 and v=0.25.
			texResizeColors[i] = tex.GetPixelBilinear(texU * ((float)i % (float)w), texV * Mathf.Floor((float)(i / w)));
		}

		texResize.SetPixels(texResizeColors, 0);
		texResize.Apply();

		return texResize;
	}

    /// <summary>
    /// Box-filter resize: each new pixel is the average of the source pixels under it. The source
    /// must be readable; x and y are cut to whole pixels.
    /// </summary>
    public static Texture2D ResizeTexture_Anti(Texture2D source, float x, float y)
    {
        Color[] texColors = source.GetPixels();
        Vector2 sourceSize = new Vector2(source.width, source.height);

        float ratioX = x;
        float ratioY = y;

        Texture2D newTex = new Texture2D((int)ratioX, (int)ratioY, TextureFormat.ARGB32, false);

        // Determine how many pixels focus on the X
        // Determine how many pixels focus on the Y
        // determine the number of old pixels that will blend into the new pixel.

        Vector2 ratio = new Vector2(sourceSize.x / ratioX, sourceSize.y / ratioY);
        int len = (int)ratioX * (int)ratioY;
        Color[] rpixels = new Color[len];

        Vector2 px = new Vector2();

        for (int i = 0; i < len; i++)
        {
            float calcX = (float)i % ratioX; // Get the new X pixel
            float calcY = Mathf.Floor((float)i / ratioX); // Get the new Y pixel

            px.x = calcX / ratioX * sourceSize.x;
            px.y = calcY / ratioY * sourceSize.y;

            // Determine the sqaure around each pixel.
            // if it is out of boundaries, set them to the maximum pixel boundary

            int xMin = (int)Mathf.Max(Mathf.Floor(px.x - (ratio.x * 0.5f)), 0);
            // Shrinking 100 wide to 50 gives a ratio of 2, so new x=10 maps to 20 and samples
            // columns 19 and 20.
            int xMax = (int)Mathf.Min(Mathf.Ceil(px.x + (ratio.x * 0.5f)), sourceSize.x);
            int yMin = (int)Mathf.Max(Mathf.Floor(px.y - (ratio.y * 0.5f)), 0);
            int yMax = (int)Mathf.Min(Mathf.Ceil(px.y + (ratio.y * 0.5f)), sourceSize.y);

            // Average of the new pixel.
            // Find all the pixels that are within the sqaure determined from the original image.
            // by reading each column and row.
            Color newColor = new Color();

            float num = 0f;

            for (int sy = yMin; sy < yMax; sy++)
                for(int sx = xMin; sx < xMax; sx++)
                {
                    newColor += texColors[(int)((sy * sourceSize.x) + sx)];
                    num++;
                }

            rpixels[i] = newColor / num;

        }

        newTex.SetPixels(rpixels);
        newTex.Apply();

        return newTex;
    }
}
