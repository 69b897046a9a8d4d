/*
 * Builds a PvP traffic request from the caller's cp, mode, bet and player count plus locally
 * stored values, and posts it over TCP at high priority. When the status is 0, Process hands the
 * callback idx, msg and actionLink. A nonzero status or an error gives -1 with two empty strings.
 */
using System;
using BraroTo;
using BraroTo.Message.Impl.PvPBalance;
using UnityEngine;

namespace BraroTo
{
    public class PvPBalanceTrafficBehaviour : RequestBehaviour<PvPBalanceTrafficRequest, PvPBalanceTrafficResponse>
    {
        private Action<int,string,string> callback;
        private int cp, maxPlayer, mode;

        public void Request(int cp, int mode, int bet, BetType betType, int maxPlayer, string id = null,
            Action<int,string,string> callback = null)
        {
            this.callback = callback;
            // Win and loss counts are kept per player count: for maxPlayer 2 the keys are
            // "WinMulti2" and "LoseMulti2", and a missing key reads as 0.
            var winCount = PlayerPrefs.GetInt("WinMulti" + maxPlayer, 0);
            var loseCount = PlayerPrefs.GetInt("LoseMulti" + maxPlayer, 0);
            this.maxPlayer = maxPlayer;
            PvPBalanceTrafficRequest data = new PvPBalanceTrafficRequest();
            data.cp = cp;
            data.id = id;
            data.mode = mode;
            Debug.LogError(((PVPType)mode).ToString());
            data.bet = bet;
            data.betType = betType;
            data.winCount = winCount;
            data.loseCount = loseCount;
            // The language, the value stored under GAMESTATE.PVP_POINT (0 if absent) and the
            // version constant are read at call time rather than taken from the caller.
            data.lang = Localization.LocalizationManager.Instance.LoadLanguageSetting();
            data.pvpPoint = DecodeData.Get(GAMESTATE.PVP_POINT, 0);
            data.photonVersion = PvPConst.intVersion;
            // The platform field always gets the ANDROID value here, and the caller has no
            // parameter to change it.
            data.platform = BraroTo.Data.DeviceType.ANDROID;
            this.cp = cp;
            this.PostRequest(data, MsType.Tcp, Priority.High);
        }

        public override void OnError(string OnError)
        {
            if (this.callback != null)
            {
                this.callback(-1, String.Empty, String.Empty);
            }
        }

        public override void Process(PvPBalanceTrafficResponse data)
        {
            if (this.callback != null)
            {
                if (data.status == 0)
                    this.callback(data.idx, data.msg, data.actionLink);
                else
                    this.callback(-1, String.Empty, String.Empty);
            }
        }

        private int UseDefaultRangeIdx(int cp)
        {
            var min = 30000;
            if (cp < min) return 0;
            var max = 450000;
            var maxRoomCount = maxPlayer == 2 ? 30 : 10;
            if (cp >= max) return maxRoomCount - 1;
            var step = (max - min) / maxRoomCount;
            return Math.Min((cp - min) / step, maxRoomCount - 1);
        }
    }
}
