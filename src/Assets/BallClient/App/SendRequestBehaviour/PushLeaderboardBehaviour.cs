/*
 * Pushes one user score to the server. It wraps the score in a push request and posts it through
 * the base behaviour with a 10-second timeout, then logs the returned status when the decoded
 * response reaches Process.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.Networking;

namespace BallClient
{
    public class PushLeaderboardBehaviour : BallRequestBehaviour<PushLeaderboardRequest, PushLeaderboardResponse>
    {
        public void RequestLeaderBoardGlobal(UserScore _userScore)
        {
            PushLeaderboardRequest request = new PushLeaderboardRequest(_userScore);

            PostRequest(request, 10);
        }

        public override void OnError(string error)
        {
            base.OnError(error);
        }

        public override void Process(PushLeaderboardResponse data)
        {
            Debug.Log("status: " + data.status);
        }
    }
}
