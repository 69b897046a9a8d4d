/*
 * Lists the join requests the player has sent and settles any that are no longer pending. The
 * parameterless Show fetches them through a FethSentJoinClan component on the DungRequestBehaviour
 * object and passes Show on as a callback. The list overload shows pending requests, sends a
 * cancel for each other request and reports the total fee to be refunded.
 */
using Localization;
using System.Collections.Generic;
using UnityEngine;

public class PopupSentListAskJoinClan : PopupClan
{
    public GameObject noReq;
    public List<JoinClanRequets> listJoinClanRequest = new List<JoinClanRequets>();

    /// <summary>
    /// Hides every row whenever the popup is enabled, before any data arrives.
    /// </summary>
    private void OnEnable()
    {
        int maxList = this.listJoinClanRequest.Count;
        for (int i = 0; i < maxList; i++)
        {
            this.listJoinClanRequest[i].gameObject.SetActive(false);
        }
    }

    public override void Show()
    {
        Singleton<DungRequestBehaviour>.Instance.gameObject.GetOrAddComponent<FethSentJoinClan>().Request(result => { }, error => ABIPlugins.SingletonPopup<UIWating>.Instance.Hide(error), Show);
    }

    public void Show(List<Clan.JoinClanReq> joinClanReqs)
    {
        int listMax = this.listJoinClanRequest.Count;
        int reqMax = joinClanReqs.Count;

        if (reqMax <= 0)
        {
            this.noReq.SetActive(true);
        }
        else
        {
            this.noReq.SetActive(false);
        }

        for (int i = 0; i < listMax; i++)
        {
            this.listJoinClanRequest[i].gameObject.SetActive(false);
        }

        int feeRefun = 0;
        for (int i = 0; i < reqMax; i++)
        {
            // Pending request i goes to slot i, so non-pending entries leave their slots hidden
            // rather than moving later rows up. Pending entries at index listMax or above are not
            // shown.
            if (joinClanReqs[i].status == JoinClanReqStatus.PENDING)
            {
                if (i < listMax)
                {
                    this.listJoinClanRequest[i].gameObject.SetActive(true);
                    this.listJoinClanRequest[i].ShowInfor(joinClanReqs[i]);
                }
            }
            else
            {
                // Each non-pending request is cancelled by its reqId with an empty callback, and
                // its fee is added to the refund sum: fees of 10000 and 20000 give 30000.
                DungRequestBehaviour.mCancelSentJoin.Request(joinClanReqs[i].reqId, (callback) =>
                {

                });
                feeRefun += joinClanReqs[i].fee;
            }
        }

        base.Show();

        // The refund notice comes after the popup opens, and only when the summed fee is above
        // zero.
        if (feeRefun > 0)
        {
            ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(LocalizationManager.Instance.GetLocalizedValue("clan_txt127", feeRefun), null, null, string.Empty);
        }
    }
}
