/*
 * Saves game data to the server and reports through a stored callback. It reports true when any
 * reply arrives and false on a network error. Each SavedData call overwrites the stored callback
 * before posting.
 */
using BraroTo.Message.Impl;
using System;
using UnityEngine;


namespace BraroTo
{
    public class SyncSaveGameBehaviour : RequestBehaviour<SaveGameRequest, SaveGameResponse>
    {
        private Action<bool> callback;

        public void SavedData(Data.DeviceType deviceType, Data.SavedData data, Action<bool> callback)
        {
            
            this.callback = callback;

            var request = new SaveGameRequest();
            request.deviceType = deviceType;
            request.data = data;

            PostRequest(request, 10, 1);
        }

        public override void OnError(string error)
        {
            base.OnError(error);
            callback(false);
        }

        public override void Process(SaveGameResponse data)
        {
            callback(true);
        }
    }
}
