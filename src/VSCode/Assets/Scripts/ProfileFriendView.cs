/*
 * Slides a friend's profile panel into view with DOTween and fills its texts from a Friends
 * record. The close button snaps the panel back at once. checkShow is set on Show and cleared 0.5
 * s after Hide.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ProfileFriendView : Singleton<ProfileFriendView>
{
    [SerializeField]
    public SpriteRenderer avata ;
    public TextMesh txtName;
    public TextMesh txtHighWave;
    public TextMesh txtLevel;
    public ImageChange bestSpaceship;
    public TextMesh txtLimit;
    public TextMesh txtPower;
    public TextMesh txtCombatPower;
   public EventClickButton btnClose;
    public bool checkShow ;
    Vector3 savePosition;
    void Start()
    {
        // The position at Start is the hidden spot that Hide restores.
        savePosition = transform.position;
        btnClose.OnClickButton += Hide;
    }
    public void Hide() {
        transform.position = savePosition;
        // The delay keeps checkShow true briefly after closing.
        Invoke("SetDefault", 0.5f);
    }
    private void SetDefault() {
        checkShow = false;
    }
    public void Show( Friends  friend) {
        checkShow = true;
        transform.DOMoveY(0, 0.3f).SetEase(Ease.OutQuad);
        Singleton<FBAvatarDownloader>.Instance.DownloadAvatarSprite(avata, friend.id);
        string nameplayerFR = friend.name;
        // Names longer than 16 characters are cut to their first 16.
        if (friend.name.Length > 16)
        {
            nameplayerFR = friend.name.Substring(0, 16);
        }
        txtName.text = nameplayerFR;
        txtHighWave.text = "" + friend.highWaveEndless;
        txtLevel.text =  friend.level + "";
        // Raises the ship to at least 3 before use; the image index is one less than the ship
        // number.
        if (friend.bestSpaceship < 3) friend.bestSpaceship = 3;
        bestSpaceship.ChangeImage(friend.bestSpaceship - 1);
        txtLimit.text = "" + (friend.limit + 10);
        // Shows stored values with fixed offsets, e.g. power 5 with ship 4 shows 16; combat power
        // gets "000" appended as text.
        txtPower.text = "" + (friend.power + 10 + friend.bestSpaceship - 3);
        txtCombatPower.text = friend.combatPower+"000";
    }
    /// <summary>
    /// The list overload has an empty body.
    /// </summary>
    public void Show( List<Friends> friend ) { 

    }
}
