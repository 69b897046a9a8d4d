/*
 * Reads leaderboard records from the server and checks the reply. Process only walks the records
 * when the response exists, status is 0 and the list is present; otherwise it logs one error line.
 */
using UnityEngine;
using ABIPlugins;

namespace BallClient
{
    public class ReadLeaderboardBehaviour : BallRequestBehaviour<ReadLeaderboardRequest, ReadLeaderboardResponse>
    {
        public void ReadLeaderboard()
        {
            ReadLeaderboardRequest request = new ReadLeaderboardRequest();
            request.id = "aaaa";
            request.size = 50;

            // The default 10-second timeout applies, and the base behaviour drops this call if a
            // request from this component is still loading.
            PostRequest(request);
        }

        public override void OnError(string error)
        {
            base.OnError(error);
        }

        public override void Process(ReadLeaderboardResponse data)
        {
            if(data != null && data.status == 0 && data.records != null)
            {
                Debug.Log("rank: " + data.rank);
                Debug.Log("records: " + data.records);
                foreach (UserScore item in data.records)
                {
                }
            } else
            {
                Debug.Log("Error Data or records is null");
            }
        }
    }
}
