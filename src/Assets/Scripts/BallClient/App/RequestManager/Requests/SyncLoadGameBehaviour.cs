/*
 * Loads saved-game data from the server for an ID and reports through one stored callback. On a
 * reply it passes decoded SyncData with the error flag false; on a network error it passes null
 * with the flag true.
 */
using BraroTo.Message.Impl;

namespace BraroTo
{
    public class SyncLoadGameBehaviour : RequestBehaviour<LoadGameRequest, LoadGameResponse>
    {
        private SysnDataResult callback;

        public void Load(SyncType deviceType, string id, SysnDataResult sysnDataResult)
        {
            callback = sysnDataResult;
            // This is a numeric cast, so SyncType and Data.DeviceType must keep matching values.
            var type = (Data.DeviceType) deviceType;
            var request = new LoadGameRequest();
            request.id = id;
            request.deviceType = type;

            PostRequest(request, 5, 1);
        }

        public override void OnError(string error)
        {
            UnityEngine.Debug.LogError("SavedGame error: " + error);

            base.OnError(error);
            callback(null, true);
        }

        public override void Process(LoadGameResponse res)
        {
            SyncData data = new SyncData();
            // With no payload the callback receives a new empty SyncData, not null.
            if(res.data != null)
            {
                data = JsonFx.Json.JsonReader.Deserialize<SyncData>(res.data.data);
            }
            callback(data, false);
        }
    }
}
