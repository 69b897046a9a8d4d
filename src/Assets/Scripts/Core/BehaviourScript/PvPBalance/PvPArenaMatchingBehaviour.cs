/*
 * Sends the player's id, win and loss counts and cp to the server over UDP at normal priority to
 * ask for an arena match. A zero response status hands the callback the returned idx. A nonzero
 * status or an error hands it -1, and a null callback drops the result.
 */
using System;
using BraroTo.Message.Impl.PvPBalance;
using UnityEngine;

namespace BraroTo
{
    public class PvPArenaMatchingBehaviour : RequestBehaviour<PvPArenaMatchingRequest, PvPArenaMatchingResponse>
    {
        private Action<int> callback;

        public void Request(string id,int win, int lose, int cp, Action<int> callback = null)
        {
            // Each Request replaces this field, so only the latest caller's callback is reached.
            this.callback = callback;

            PvPArenaMatchingRequest data = new PvPArenaMatchingRequest();
            data.id = id;
            data.win = win;
            data.lose = lose;
            data.cp = cp;
            
            this.PostRequest(data, MsType.Udp, Priority.Normal);
        }

        public override void OnError(string OnError)
        {
            if (this.callback != null)
            {
                this.callback(-1);
            }
        }

        public override void Process(PvPArenaMatchingResponse data)
        {
            if (this.callback != null)
            {
                if (data.status == 0)
                    this.callback(data.idx);
                else
                    this.callback(-1);
            }
        }
    }
}
