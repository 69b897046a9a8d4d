/*
 * Drives one clan row in a clan list. ShowUi caches the clan id and join fee and fills the visible
 * fields, skipping any optional Text left unassigned. The action button leaves or joins, depending
 * on whether this clan is the player's own clan in GAMESTATE.memberInfo. Tapping the avatar
 * requests the full clan info and shows it in UIClanInfor once the waiting popup closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Clan;
using ABIPlugins;

public class ShowClanInfor : MonoBehaviour
{
    public Image avatar;
    public Text name;
    public Text memberCount;
    public Text clanGold;
    public Text clanPoint;
    public Text joinFee;
    public Text reqLevel;
    public Text joinOrLeaveClan;
    public Text top;
    _2dxFX_Shiny_Reflect effect;

    int clanid;
    int feeJoin;

    ClanInfo clanInfor;
    private void Awake()
    {
        // Cached once; a missing component leaves it null, which the toggles below allow for.
        effect = avatar.gameObject.GetComponent<_2dxFX_Shiny_Reflect>();
    }
    public void ShowUi(ClanInfo clanInfor, int _top)
    {
        this.clanInfor = clanInfor;
        clanid = clanInfor.clanId;
        feeJoin = clanInfor.joinFee;
        avatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(clanInfor.avatar, clanInfor.avatarVip);


        if (clanInfor.avatarVip == 0)
        {
            if (effect != null)
            {
                effect.enabled = false;
            }
        }
        else
        {
            if (effect != null)
            {
                effect.enabled = true;
            }
        }



        name.text = clanInfor.name;
        memberCount.text = clanInfor.memberCount + "/" + clanInfor.maxSize;


        if (clanGold != null)
        {
            clanGold.text = clanInfor.clanGold.ToString("N0");
        }

        clanPoint.text = clanInfor.clanPoint.ToString("N0");

        if (joinFee != null)
        {
            joinFee.text = clanInfor.joinFee.ToString("N0");
        }

        if (reqLevel != null)
        {
            reqLevel.text = clanInfor.reqLevel.ToString();
        }
        



        if (joinOrLeaveClan != null)
        {
            // A clanId of 0 means no clan, so it never matches a row. The player's own clan gets
            // clan_txt17 only when they are its leader; every other case gets clan_txt20.
            if (GAMESTATE.memberInfo.clanId != 0 && clanid == GAMESTATE.memberInfo.clanId)
            {
                if (GAMESTATE.idLeader == GAMESTATE.user_id)
                {
                    joinOrLeaveClan.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt17");
                }
                else
                {
                    joinOrLeaveClan.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt20");
                }
            }
            else
            {
                joinOrLeaveClan.text = TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("clan_txt20");
            }
        }

        if (top != null)
        {
            // _top is the zero-based list index, so the first row shows 1.
            top.text = (_top + 1).ToString();
        }


    }


    public void JoinOrLeaveClan()
    {
        // Uses the same own-clan test as ShowUi: the own clan leaves, while any other clan joins
        // with the cached fee and id and hides this row.
        if (GAMESTATE.memberInfo.clanId != 0 && clanid == GAMESTATE.memberInfo.clanId)
        {
            Singleton<ClanHomeManager>.Instance.LeaveClan();
        }
        else
        {
            Singleton<ClanHomeManager>.Instance.JoinClan(feeJoin, clanid);
            gameObject.SetActive(false);
        }
    }

    public void ClickAvatarClan()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        // Either callback hides the waiting popup; on success UIClanInfor is shown from the Hide
        // completion callback, after the popup has closed.
        DungRequestBehaviour.mReadFullClanInfor.Request(string.Empty, clanid, CallbackShowData, CallBackError);
    }

    void CallbackShowData(ReadFullClanInfoResponse data)
    {
        SingletonPopup<UIWating>.Instance.Hide(() =>
            {
                SingletonPopup<UIClanInfor>.Instance.ShowInfor(data);
            });
    }

    void CallBackError(bool result)
    {
        SingletonPopup<UIWating>.Instance.Hide();
    }


}
