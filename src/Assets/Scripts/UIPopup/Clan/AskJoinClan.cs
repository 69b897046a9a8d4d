/*
 * Asks to join a clan, sending the user's id, name and combat power with the clan id. Request
 * keeps the join fee in a field. Process reads that fee back, and charges it only when the server
 * answers with status 0.
 */
using System;
using Clan;

public class AskJoinClan : ClanRequestBehaviour<AskJoinClanRequest, AskJoinClanResponse>
{
    private Action<bool> result;
    private Action<string> resultString;
    /// <summary>
    /// Fee held between Request and Process. A second Request before the first answers overwrites
    /// it.
    /// </summary>
    private int feeJoin;


    public void Request(int feeJoin, int clanID, Action<bool> result, Action<string> resultString)
    {
        this.result = result;
        this.resultString = resultString;
        AskJoinClanRequest request = new AskJoinClanRequest();
        request.userId = GAMESTATE.user_id;
        request.clanId = clanID;
        request.cp = ItemManager.combatPower;
        request.name = GAMESTATE.name;
        this.feeJoin = feeJoin;
        PostRequest(request, 5, 1);

    }

    public override void OnError(string error)
    {
        // The raw error text goes out before result(false), so a listener on the bool sees the
        // message already set.
        resultString.Invoke(error);
        result.Invoke(false);
        base.OnError(error);

    }

    public override void Process(AskJoinClanResponse data)
    {
        if (data != null)
        {
            if (data.status == 0)
            {
                result.Invoke(true);
                // Gold leaves only after success: with a fee of 100 this calls UpdateGold(-100,
                // SpendGold.JoinClan). Failed or errored requests cost nothing.
                GoldInapp.Instance.UpdateGold(-feeJoin, SpendGold.JoinClan);
            }
            else
            {
                string resultMessage = DungRequestBehaviour.Instance.ConvertClanSttToString((ClanStt)data.status);
                result.Invoke(false);
                resultString.Invoke(resultMessage);
            }
        }
        else
        {
            result.Invoke(false);
            resultString.Invoke("Error");
        }
    }
}
