/*
 * Every frame, clears a 100 by 100 pixel block starting at (10, 10) in the RawImage's texture to
 * transparent and uploads it without rebuilding mipmaps.
 */
using UnityEngine.UI;
using UnityEngine;
public class HoleInImage : MonoBehaviour
{
    public Texture2D tex;
    public RawImage image;

    private void Update()
    {
        // The image must hold a readable Texture2D at least 110 pixels each way, or this cast or
        // SetPixels fails.
        Texture2D texture = image.texture as Texture2D;

        Color[] clearColor = new Color[100 * 100];
        for (int i = 0; i < 100 * 100; i++)
        {
            clearColor[i] = Color.clear;
        }
        texture.SetPixels(10, 10, 100, 100, clearColor);
        texture.Apply(false);
    }
}
