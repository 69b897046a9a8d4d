/*
 * Lists other members' aid requests, one UiAidPack per record, and tells each row whether its
 * accept button can be used.
 */
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;
using Clan;

public class PopupListReqClanAid : SingletonPopup<PopupListReqClanAid>
{
    [SerializeField] public GameObject noReq, hasReq;
    [SerializeField] public Button btnClose;
    [SerializeField] public List<UiAidPack> listAidPack = new();
    void Start()
    {
        btnClose.onClick.AddListener(Close);
    }

    public void Show(List<ClanAid> data,bool canAccept)
    {
        if (data != null && data.Count > 0)
        {
            noReq.SetActive(false);
            hasReq.SetActive(true);
            var count = data.Count;
            // All slots are hidden first, so rows left from an earlier, longer list disappear.
            foreach (var pack in listAidPack)
                pack.gameObject.SetActive(false);
            // Slots match records by index, so data must not hold more records than listAidPack
            // has slots. The user's own requests keep their slot hidden and leave a gap.
            for (int index = 0; index < count; index++)
            {
                if (!string.Equals(data[index].userId, GAMESTATE.user_id))
                    listAidPack[index]
                        .Show(data[index],canAccept);
            }
        }
        else
        {
            noReq.SetActive(true);
            hasReq.SetActive(false);
        }
        base.Show(null, true);
    }

    void Close()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        Hide();
    }
}
