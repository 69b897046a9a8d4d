/*
 * Drives one row for a pending clan join request. ShowInfor stores the request and fills in the
 * name, fee and avatar. The cancel button sends a cancel request for the stored request id. On a
 * successful cancel the stored fee is credited back through GoldInapp and the row hides itself.
 * ShowInfor must run before cancel is clicked, since CancelRequest reads req.
 */
using UnityEngine;
using UnityEngine.UI;
using Clan;
using ABIPlugins;

public class JoinClanRequets : MonoBehaviour
{
    public Image avatar;
    public Text name;
    public Text fee;

    /// <summary>
    /// Fee kept from the last ShowInfor, refunded when the cancel succeeds.
    /// </summary>
    int Gold;
    int id;

    public Button btnCancelRequestJoinClan;
    public Button clickAvatar;

    JoinClanReq req;

    _2dxFX_Shiny_Reflect effect;

    void Start()
    {
        btnCancelRequestJoinClan.onClick.AddListener(CancelRequest);
        // Looked up once at start; it may be null, so ShowInfor checks it before toggling.
        effect = avatar.gameObject.GetComponent<_2dxFX_Shiny_Reflect>();
        clickAvatar.onClick.AddListener(ClickAvatarClan);

    }

    public void ClickAvatarClan()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
    }

    public void ShowInfor(JoinClanReq joinClanReq)
    {
        req = joinClanReq;
        Gold = joinClanReq.fee;
        name.text = joinClanReq.clanName;
        id = joinClanReq.clanId;
        avatar.sprite = Singleton<GAMESTATE>.Instance.GetAvatarClan(joinClanReq.clanAvatar, joinClanReq.clanAvatarVip);

        // The effect is enabled only for VIP avatars, where clanAvatarVip is non-zero.
        if (joinClanReq.clanAvatarVip == 0)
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
        fee.text = joinClanReq.fee.ToString();
    }

    void CancelRequest()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        // The waiting popup stays up until CancelRequestCallback hides it.
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mCancelSentJoin.Request(req.reqId, CancelRequestCallback);
    }

    void CancelRequestCallback(bool result)
    {
        if (result)
        {
            Singleton<GoldInapp>.Instance.UpdateGold(Gold, CollectGold.RefundJoinClan);
            SingletonPopup<UIWating>.Instance.Hide(
                TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_success")
                , null
                , string.Empty);
            gameObject.SetActive(false);
        }
        else
        {
            SingletonPopup<UIWating>.Instance.Hide(
                       TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue("txt_success")
                       , null
                       , string.Empty);
        }
    }


}
