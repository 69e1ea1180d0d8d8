/*
 * Loads image files into textures and resizes textures by nearest-pixel sampling.
 */
using System.IO;
using UnityEngine;

public static class TextureUtility
{
    public static Texture2D LoadTexture(string path)
    {
        // LoadImage replaces the 2 by 2 size with the image's own.
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(path));
        return texture;
    }

    /// <summary>
    /// Scales by point sampling: each new pixel takes the nearest source pixel.
    /// </summary>
    public static Texture2D ScalePoint(Texture2D source, int width, int height)
    {
        Texture2D result = new Texture2D(width, height);
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // Integer division picks the source pixel: a 4-wide source scaled to 2 gives x=1 →
                // 1*4/2 = 2.
                result.SetPixel(x, y, source.GetPixel(x * source.width / width, y * source.height / height));
            }
        }
        result.Apply();
        return result;
    }
}
