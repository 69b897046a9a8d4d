/*
 * Popup showing another player's profile from a User record. Show fills the avatar, name, scores
 * and ship picture from the record's fields, then opens the popup; the close button hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIProfileFriend : ABIPlugins.SingletonPopup<UIProfileFriend>
{
    public Image imgAvatar;
    public Text txtName;
    public Text txtCampaign;
    public Text txtEndless;

    public Image imgSpaceship;
    public Text txtLimit;
    public Text txtPower;
    public Text txtCombat;

    public Button btnClose;
    public List<Sprite> listSpaceship;


    void Start()
    {
        btnClose.onClick.AddListener(() => ClickClose());
    }

    void ClickClose()
    {
        SoundManager.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        Hide();
    }

    public void Show(User friend)
    {
        // Downloads the avatar into imgAvatar using friend.k.
        FBAvatarDownloader.Instance.DownloadAvatar(imgAvatar, friend.k);
        var name = friend.n;
          // Text in friend.n longer than 16 characters is cut to its first 16.
          if (friend.n.Length > 16)
        {
            name = friend.n.Substring(0, 16);
        }
        txtName.text = name;
        txtEndless.text = string.Empty + friend.b;
        txtCampaign.text = string.Empty + friend.c;
        // friend.h is raised to at least 3 and assigned back to the record before it selects
        // listSpaceship[h - 1], so listSpaceship needs at least h entries.
        if (friend.h<3)
        {
            friend.h = 3;
        }
        imgSpaceship.sprite = listSpaceship[friend.h-1];
        // The shown values are offsets of the stored ones: limit is f + 10 and power is g + 10 + h
        // - 3, e.g. g = 2 and h = 5 give 14.
        txtLimit.text = string.Empty + (friend.f + 10);
        txtPower.text = string.Empty + (friend.g + 10+ friend.h - 3);
        // e is shown with "000" appended as text, so 12 reads "12000".
        txtCombat.text = friend.e + "000";
        Show();
    }
}
