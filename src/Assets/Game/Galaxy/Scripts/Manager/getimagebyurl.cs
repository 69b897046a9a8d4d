/*
 * Caches profile textures by id. The first call for an id returns a blank 100x100 texture at once,
 * and the Facebook picture request later copies its result into that same texture. Later calls get
 * the cached texture even if the download failed, and null or empty ids return null.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class getimagebyurl : Singleton<getimagebyurl>
{
    private readonly Dictionary<string, Texture2D> cache = new Dictionary<string, Texture2D>();

    public Texture2D getimageid(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }
        if (cache.TryGetValue(id, out Texture2D cached))
        {
            return cached;
        }
        Texture2D tex = new Texture2D(100, 100);
        cache[id] = tex;
        FB.API(leaderboad.Getpicture(id, 100, 100), HttpMethod.GET, result =>
        {
            if (result.Error != null || result.Texture == null)
            {
                return;
            }
            // Copies only the overlap, so a 50x50 picture fills the lower-left 50x50 of the
            // 100x100 texture.
            int w = Mathf.Min(tex.width, result.Texture.width);
            int h = Mathf.Min(tex.height, result.Texture.height);
            tex.SetPixels(0, 0, w, h, result.Texture.GetPixels(0, 0, w, h));
            tex.Apply();
        });
        return tex;
    }
}
