/*
 * Lists the aid requests the current user has sent, filling UiAidPack slots by index and hiding
 * the rest. When there are no records it shows the empty state instead.
 */
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
using Clan;

public class PopupListSendClanAid : SingletonPopup<PopupListSendClanAid>
{
    [SerializeField] public GameObject noReq, hasReq;
    [SerializeField] public Button btnClose;
    [SerializeField] public List<UiAidPack> listAidPack = new();
    void Start()
    {
        btnClose.onClick.AddListener(Close);
    }

    public void Show(List<ClanAid> data)
    {
        if (data != null && data.Count > 0)
        {
            noReq.SetActive(false);
            hasReq.SetActive(true);
            var count = data.Count;
            for (int index = 0; index < count; index++)
            {
                // data must not hold more records than listAidPack has slots.
                listAidPack[index].Show(data[index]);
            }
            // Slots past the record count are hidden; for example, 3 records with 5 slots hide
            // slots 3 and 4.
            for (int index = count; index < listAidPack.Count; index++)
            {
                listAidPack[index].gameObject.SetActive(false);
            }
        }
        else
        {
            noReq.SetActive(true);
            hasReq.SetActive(false);
        }
        Show(null, true);
    }

    private void ClaimAidClan(string aidId)
    {
        DungRequestBehaviour.mClaimClanAid.Request(aidId, Callback);
    }
    void Close()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }

    /// <summary>
    /// Adds the item for the claimed aid type through DungRequestBehaviour.
    /// </summary>
    void Callback(ClanAidType result)
    {
        Singleton<DungRequestBehaviour>.Instance.AddItemClanAid(result);
    }
}
