/*
 * Fetches Facebook profile pictures through FB.API and puts them on UI elements, keyed by user id.
 * LoadOrDownloadAvatar fills a RawImage and DownloadAvatar fills an Image. Each of the two first
 * trims its own cache and then looks the id up, so a repeated id is served without a request.
 * DownloadAvatarSprite always sends a request and never caches. Every request uses the path built
 * by Getpicture at 110 by 110. The caches grow by one entry per new id and are wiped whole, not
 * pruned, once they pass 110 entries.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class FBAvatarDownloader : Singleton<FBAvatarDownloader>
{
    bool isFlushing = false;
    /// <summary>
    /// Raw textures by id for RawImage targets, filled only from successful callbacks.
    /// </summary>
    Dictionary<string, Texture2D> cachedTexture = new Dictionary<string, Texture2D>();
    /// <summary>
    /// Sprites by id for Image targets, kept apart from the textures above.
    /// </summary>
    Dictionary<string, Sprite> cachedTextureImage = new Dictionary<string, Sprite>();
    /// <summary>
    /// Serves as the requested picture size in pixels and also as the entry count past which a
    /// cache is cleared.
    /// </summary>
    int dimention = 110;
    public void LoadOrDownloadAvatar(RawImage ava, string id)
    {
        // The trim runs before the lookup, so a cache holding more than 110 entries is emptied and
        // this id is fetched again.
        this.FlushCache();
        if (cachedTexture.ContainsKey(id))
        {
            ava.texture = cachedTexture[id];
            return;
        }
        // The callback arrives later, and two calls for the same id before it returns both send
        // requests, which is why Add is guarded by ContainsKey.
        FB.API(Getpicture(id, dimention, dimention), HttpMethod.GET, result =>
        {
            if (result.Error != null || result.Texture == null)
            {
                return;
            }

            if (result.Texture != null)
            {
                if (!cachedTexture.ContainsKey(id))
                {
                    cachedTexture.Add(id, result.Texture);
                }
                // Unity's overloaded null check skips a target destroyed while the request was
                // pending, but the texture is still cached.
                if (ava != null)
                {
                    ava.texture = result.Texture;
                }
            }
        });
    }
    public void DownloadAvatar(Image ava, string userId)
    {
        this.FlushCacheSprite();
        if (cachedTextureImage.ContainsKey(userId))
        {
            ava.sprite = cachedTextureImage[userId];
            return;
        }
        FB.API(Getpicture(userId, dimention, dimention), HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                return;
            }

            if (result.Texture == null)
            {
                return;
            }

            if (result.Texture != null && ava != null)
            {
                // Gives the target and the cache the same sprite; a null target skips both, so
                // nothing is cached for it.
                Sprite s = ava.sprite = Sprite.Create(result.Texture, new Rect(0, 0, result.Texture.width, result.Texture.height), new Vector2(0.5f, 0.5f));
                if (!cachedTextureImage.ContainsKey(userId))
                {
                    cachedTextureImage.Add(userId, s);
                }
            }
        });
    }
    /// <summary>
    /// Sends the same request as DownloadAvatar but for a SpriteRenderer, creating a fresh sprite
    /// on every call with no caching.
    /// </summary>
    public void DownloadAvatarSprite(SpriteRenderer ava, string userId)
    {
        FB.API(Getpicture(userId, dimention, dimention), HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                return;
            }

            if (result.Texture == null)
            {
                return;
            }

            if (result.Texture != null && ava != null)
            {
                ava.sprite = Sprite.Create(result.Texture, new Rect(0, 0, result.Texture.width, result.Texture.height), new Vector2(0.5f, 0.5f));
            }
        });
    }

    public void FlushCache()
    {
        if (cachedTexture.Count > dimention)
        {
            cachedTexture.Clear();
        }
    }
    public void FlushCacheSprite()
    {
        if (cachedTextureImage.Count > dimention)
        {
            cachedTextureImage.Clear();
        }
    }

    /// <summary>
    /// Builds the picture path, adding each set option as a parameter prefixed by &amp;. With id 42
    /// and 110 for both sizes it returns /42/picture?g&amp;width=110&amp;height=110; with no
    /// options it returns /42/picture alone.
    /// </summary>
    public static string Getpicture(string facebookID, int? width = null, int? height = null,
                                    string type = null, bool onlyURL = false)
    {
        string query = string.Format("/{0}/picture", facebookID);
        string param = width.HasValue ? "&width=" + width.ToString() : string.Empty;
        param += height.HasValue ? "&height=" + height.ToString() : string.Empty;
        param += type != null ? "&type=" + type : string.Empty;
        if (onlyURL)
        {
            param += "&redirect=false";
        }
        // The query part is appended only when at least one parameter was set.
        if (param != string.Empty)
        {
            query = query + "?g" + param;
        }

        return query;
    }
}
