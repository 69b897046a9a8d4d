/*
 * Drives a three-tab leaderboard (friends, global, local). Each tab button lights its own sprite
 * and rewinds the shared scroll view to the position captured in Start; the friends and global
 * tabs also ask the demo component a to load their list. While the friends tab is active, Update
 * keeps the scroll content from moving past clampy, a limit that setpoint derives from countfr.
 */
using ABIPlugins;
using DG.Tweening;
using Facebook.Unity;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LeaderBoardManager : Singleton<LeaderBoardManager>
{
    public demo a;
    public EventClickButton friends;
    public EventClickButton global;
    public EventClickButton local;
    public SpriteRenderer spriteFriends;
    public SpriteRenderer spriteGlobal;
    public SpriteRenderer spriteLocal;
    private bool check = false;
    public ScrollRect scrollrect;
    public Vector2 startpoint;
    public Vector2 cu;
    private bool frend;
    private bool enable;
    private int countfr;
    public int clampy;

    void Start()
    {
        friends.OnClickButton += ClickFriends;
        global.OnClickButton += ClickGlobal;
        local.OnClickButton += ClickLocal;
        startpoint = scrollrect.content.anchoredPosition;
        setpoint();
        
    }

    /// <summary>
    /// Chooses the friends-tab scroll limit and whether scrolling is allowed. With countfr of 5 or
    /// fewer, scrolling is off and the limit is -3179. Above 5, each extra entry adds 180, so
    /// countfr 7 gives -3122 + 2*180 = -2762.
    /// </summary>
    void setpoint()
    {
        if (countfr <= 5)
        {
            enable = false;
            clampy = -3179;
        }
        
        else if (countfr ==5)
        {
            clampy = -3121;
            enable = true;
        }
        else if (countfr > 5)
        {
            clampy = -3122 + (countfr - 5) * 180;
            enable = true;
        }
    }

    void Update()
    {
        cu = scrollrect.content.anchoredPosition;

        if (frend)
        {
            if (cu.y >= clampy)
            {
                scrollrect.StopMovement();
                // Pins x to 0 as well as y, so the content sits exactly at the limit.
                scrollrect.content.anchoredPosition = new Vector2(0, clampy);
            }
        }
    }

    void ClickFriends()
    {
        frend = true;
        scrollrect.enabled = enable;
        DeactiveAll();
        spriteFriends.enabled = true;
        a.loadfrface();
        

    }
    public void ClickGlobal()
    {
        frend = false;
        scrollrect.enabled = true;
        DeactiveAll();
        spriteGlobal.enabled = true;
        a.loadlistall();
    }

    /// <summary>
    /// Leaves frend and scrollrect.enabled as the previous tab set them.
    /// </summary>
    void ClickLocal()
    {
        DeactiveAll();
        spriteLocal.enabled = true;
    }

    void DeactiveAll()
    {
        spriteFriends.enabled = false;
        spriteGlobal.enabled = false;
        spriteLocal.enabled = false;
        scrollrect.content.anchoredPosition = startpoint;
    }
}
