/*
 * One leaderboard row. Start blanks its TextMesh labels, show copies a User profile into the row's
 * fields and labels, and show2 displays fields already set elsewhere; both then fetch the player's
 * Facebook picture. These fields, including ava, are what ShowDetailUser reads for the detail
 * panel. User is the serializable record behind each entry, filled through its long constructor.
 */
using System;
using ABIPlugins;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class leaderboad : MonoBehaviour
{
    public int score;
    public User profile = new User();
    public string username;
    public int sumstart;
    public int highwave;
    public string id;
    public int level;
    public string power;
    public string limit;
    public string powercombat;
    public int spaceship;
    public TextMesh name;
    public TextMesh star;
    public TextMesh Endlesss;
    public TextMesh Level;
    public SpriteRenderer avatar;
    public Sprite ava;

    private void Start()
    {
        name.text = string.Empty;
        star.text = string.Empty;
        Endlesss.text = string.Empty;
        Level.text = string.Empty;
    }

    public void show2()
    {
        name.text = username;
        star.text = sumstart.ToString();
        Endlesss.text = highwave.ToString();
        Level.text = level.ToString();
        Setimagewithid(id);

    }
    public void show()
    {
        if (profile != null)
        {
            // Copies n, d, b, c and k into username, sumstart, highwave, level and id; f, g and h
            // go to limit, power and spaceship.
            username = profile.n;
            sumstart = profile.d;
            highwave = profile.b;
            level = profile.c;
            id = profile.k;
            limit = profile.f.ToString();
            power = profile.g.ToString();
            spaceship = profile.h;
            // Combat power is shown as e times ten, so e = 37 gives "370".
            powercombat = (profile.e * 10).ToString();
            name.text = username;
            star.text = sumstart.ToString();
            Endlesss.text = highwave.ToString();
            Level.text = level.ToString();
            
            Setimagewithid(id);
        }
        else
        {
            Debug.Log("gai tri NUll");
        }
    }

    public void Setimagewithid(string id)
    {
        // Requests a 111 by 111 picture but cuts a 100 by 100 sprite from the texture's lower-left
        // corner. The sprite is applied only if ava already holds a sprite, and the new sprite
        // then replaces ava for the detail panel.
        FB.API(Getpicture(id, 111, 111), HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                Debug.LogError(result.Error + ": for friend " + id);
                return;
            }
            if (result.Texture == null)
            {
                Debug.Log("LoadFriendImg: No Texture returned");
                return;
            }
            if (result.Texture != null && ava != null)
            {
                Sprite newSprite = Sprite.Create(result.Texture, new Rect(0, 0, 100, 100), new Vector2(.5f, .5f));
                avatar.sprite = newSprite;
                ava = newSprite;
            }
        });
    }
    /// <summary>
    /// Uses the same path format as LevelItem.Getpicture: Getpicture("42", 111, 111) gives
    /// "/42/picture?g&amp;width=111&amp;height=111".
    /// </summary>
    public static string Getpicture(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {
        string url = string.Format("/{0}/picture", facebookID);
        string query = width != null ? "&width=" + width.ToString() : string.Empty;
        query += height != null ? "&height=" + height.ToString() : string.Empty;
        query += type != null ? "&type=" + type : string.Empty;
        query += onlyURL ? "&redirect=false" : string.Empty;
        if (query != string.Empty)
        {
            url = string.Format("{0}?g{1}", url, query);
        }
        return url;
    }
}




/// <summary>
/// Holds only public fields, so Unity's serializer includes every one of them.
/// </summary>
[System.Serializable]
public class User
{
    public string n;
    public int a;
    public int b;
    public int c;
    public int d;
    public int e;
    public int f;
    public int g;
    public int h;
    public float winRate;
    public string k;
    public string idCountry;
    public int timeSpan;
    public int pvpPoint;
    public long listSpaceShip;
    public long listCard;
    public int listMiniShip;
    public int vip;
    public string clanName;
    public int clanAvatar;
    public int clanAvatarVip;
    public int weight;
    public User()
    {
        
    }
    /// <summary>
    /// The parameter order differs from the field order: k comes after d and before e. weight is
    /// not a parameter and stays 0.
    /// </summary>
    public User(string n, int a, int b, int c, int d, string k, int e, int f, int g, int h, float winRate, string idCountry, int timeSpan, int pvpPoint, long listSpaceShip, long listCard, int listMiniShip, int vip, string clanName, int clanAvatar, int clanAvatarVip)
    {
        this.n = n;
        this.a = a;
        this.b = b;
        this.c = c;
        this.d = d;

        this.k = k;
        this.e = e;
        this.f = f;
        this.g = g;
        this.h = h;

        this.winRate = winRate;
        this.idCountry = idCountry;
        this.timeSpan = timeSpan;
        this.pvpPoint = pvpPoint;
        this.listSpaceShip = listSpaceShip;
        this.listCard = listCard;
        this.listMiniShip = listMiniShip;
        this.vip = vip;
        this.clanName = clanName;
        this.clanAvatar = clanAvatar;
        this.clanAvatarVip = clanAvatarVip;
    }
}
