/*
 * Runs the avatar picker for clan creation and editing, with a basic grid and a premium grid. Show
 * seeds the selection from the current avatar and type, shows the matching grid and check mark,
 * and wires every avatar button. Next only flips which grid is visible. ActionChooseAvatar records
 * the pick in idAvatar and selectedTypeAvatar. Select then hands that pair to whichever of
 * creatClan or editClan is active and goes back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupChooseAvatar : PopupClan
{
    public GameObject          bgPremium;
    public GameObject          basicAvatar;
    public GameObject          premiumAvatar;
    public GameObject          feeEditBasic;
    public GameObject          avatarCost;
    public GameObject          avatarCost2;

    public PopupCreatClan      creatClan;
    public PopupEditClan       editClan;

    /// <summary>
    /// Index of the picked avatar within its grid. It is meaningful only together with
    /// selectedTypeAvatar.
    /// </summary>
    int                        idAvatar;
    /// <summary>
    /// Tracks which grid is on screen (0 basic, 1 premium). It is kept apart from the selected
    /// type, so browsing with Next does not change the pick.
    /// </summary>
    int                        typeAvatar;
    int                        selectedTypeAvatar;

    public List<Button>     btnChooserAvatar       = new List<Button>();
    public List<GameObject> isChoose               = new List<GameObject>();

    public List<Button>     btnChooserAvatarPremium = new List<Button>();
    public List<GameObject> isChoosePremium        = new List<GameObject>();

    /// <summary>
    /// Toggles between the two grids and also shows or hides bgPremium. The current selection is
    /// left unchanged.
    /// </summary>
    public void Next()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (typeAvatar == 0)
        {
            basicAvatar.SetActive(false);
            premiumAvatar.SetActive(true);
            bgPremium.SetActive(true);

            typeAvatar = 1;
        }
        else
        {
            basicAvatar.SetActive(true);
            premiumAvatar.SetActive(false);
            bgPremium.SetActive(false);

            typeAvatar = 0;
        }
    }

    public void Show(int currentAvatar, int currentType)
    {
        idAvatar = currentAvatar;
        typeAvatar = currentType;
        selectedTypeAvatar = currentType;

        // Any currentAvatar outside the list's range leaves every check mark off.
        int total = isChoose.Count;
        int totalPremium = isChoosePremium.Count;

        if (currentType == 0)
        {
            basicAvatar.SetActive(true);
            premiumAvatar.SetActive(false);

            for (int i = 0; i < total; i++)
            {
                if (i == currentAvatar)
                {
                    isChoose[i].SetActive(true);
                }
                else
                {
                    isChoose[i].SetActive(false);
                }
            }
        }
        else
        {
            basicAvatar.SetActive(false);
            premiumAvatar.SetActive(true);

            for (int i = 0; i < totalPremium; i++)
            {
                if (i == currentAvatar)
                {
                    isChoosePremium[i].SetActive(true);
                }
                else
                {
                    isChoosePremium[i].SetActive(false);
                }
            }
        }

        // feeEditBasic is shown only when the player has a clan, meaning clanInfo is not null and
        // clanId is not 0.
        if(GAMESTATE.clanInfo == null || GAMESTATE.clanInfo.clanId == 0)
        {
            feeEditBasic.SetActive(false);
        }
        else
        {
            feeEditBasic.SetActive(true);
        }
        

        // The loop runs to isChoose.Count but indexes both button lists, so each list needs at
        // least that many entries. The copy into avatar gives each lambda its own index instead of
        // the shared loop variable. RemoveAllListeners keeps repeated Show calls from stacking
        // handlers.
        for (int i = 0; i < total; i++)
        {
            int avatar = i;
            btnChooserAvatar[i].onClick.RemoveAllListeners();
            btnChooserAvatar[i].onClick.AddListener(() =>
            {
                ActionChooseAvatar(avatar, 0);
            });

            btnChooserAvatarPremium[i].onClick.RemoveAllListeners();
            btnChooserAvatarPremium[i].onClick.AddListener(() =>
            {
                ActionChooseAvatar(avatar, 1);
            });
        }

        // Players with a stored VIP value of 10 or more have both cost objects hidden. Nothing
        // here shows them again for lower values.
        if(DecodeData.Get(GAMESTATE.VIP, 0) >= 10)
        {
            avatarCost.SetActive(false);
            avatarCost2.SetActive(false);
        }

        // Registers the popup with ClanHomeManager only after all of the state above is set.
        base.Show();
    }

    /// <summary>
    /// The typeAvatar parameter hides the field of the same name, so only selectedTypeAvatar
    /// changes and the visible grid is left as it is.
    /// </summary>
    public void ActionChooseAvatar(int avatar, int typeAvatar)
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        idAvatar = avatar;
        selectedTypeAvatar = typeAvatar;
        Debug.Log(avatar);
        int total = isChoose.Count;

        if (typeAvatar == 0)
        {
            for (int i = 0; i < total; i++)
            {
                if (i == avatar)
                {
                    isChoose[i].SetActive(true);
                }
                else
                {
                    isChoose[i].SetActive(false);
                }
            }
        }
        else
        {
            // The premium marks are also bounded by isChoose.Count, so isChoosePremium must be at
            // least that long.
            for (int i = 0; i < total; i++)
            {
                if (i == avatar)
                {
                    isChoosePremium[i].SetActive(true);
                }
                else
                {
                    isChoosePremium[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// If both target popups are active, both receive the choice and BackAction runs twice. If
    /// neither is active, only the click sound plays.
    /// </summary>
    public void Select()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK, false);
        if (creatClan.gameObject.activeInHierarchy)
        {
            creatClan.ChangeAvatar(idAvatar, selectedTypeAvatar);
            Singleton<ClanHomeManager>.Instance.BackAction();
        }

        if (editClan.gameObject.activeInHierarchy)
        {
            editClan.ChangeAvatar(idAvatar, selectedTypeAvatar);
            Singleton<ClanHomeManager>.Instance.BackAction();
        }
    }

}
