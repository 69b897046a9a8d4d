/*
 * Switches among a ship's skins, keeping only the selected one active and pointing the player
 * controller's muzzle and current skin at it. PlayIntro and Explode forward to the selected skin.
 * Init runs once from Awake and copies the UI flag onto every skin. ChangeSkin also toggles a
 * special effect for the last skin: on the upgrade screen when it is open, otherwise on the
 * player.
 */
using UnityEngine;

public class MGShipSkinController : MonoBehaviour
{
    public PlayerController playerCtrl;
    public bool isUI;

    public MGShipSkin[] skins;
    private int skinIndex;
    private bool isInited;

    private float previous;
    private float curVel;
    private float maxVel = 10f;

    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        if (isInited) return;
        isInited = true;
        foreach (MGShipSkin skin in skins)
        {
            if (skin != null) skin.isUI = isUI;
        }
    }
    public void ChangeSkin(int index)
    {
        skinIndex = index;
        if (UIUpgradeShip.instance != null)
        {
            if (index == skins.Length - 1)
            {
                IconPickUpgrade.instance.fxSkinShip.SetActive(true);
            }
            else
            {
                IconPickUpgrade.instance.fxSkinShip.SetActive(false);
            }
        }
        else if (Player.Instance != null)
        {
            // In game, the effect needs the last skin and an index of at least 3; with 4 skins,
            // only index 3 shows it.
            if (index == skins.Length - 1 && index >= 3)
            {
                Player.Instance.skinEffect.SetActive(true);
            }
            else
            {
                Player.Instance.skinEffect.SetActive(false);
            }
        }

        // Sets IsUI on the selected skin's animator before the loop below makes that skin the only
        // active one.
        if (skins[skinIndex].anim != null) skins[skinIndex].anim.SetBool("IsUI", isUI);
        for (int i = 0; i < skins.Length; i++)
        {
            if (skins[i] != null)
            {
                skins[i].gameObject.SetActive(i == index);
            }
        }

        if (playerCtrl != null)
        {
            playerCtrl.psFireMuzzle = skins[skinIndex].muzzle;
            playerCtrl.currentMGShipSkin = skins[skinIndex];
        }
    }

    public void PlayIntro()
    {
        // Only resets the selected skin's animator speed to 1 and does not call that skin's own
        // PlayIntro.
        if (skins[skinIndex].anim != null) skins[skinIndex].anim.speed = 1f;
    }

    public void Explode()
    {
        skins[skinIndex].Explode();
    }

    private void Update()
    {
    }
}
