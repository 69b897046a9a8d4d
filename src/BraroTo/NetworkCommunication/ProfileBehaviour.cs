/*
 * Fetches a user's score record by id and hands the result to one of two delegates supplied by the
 * caller. RequestData stores both delegates in fields before posting, and the overrides Process
 * and OnError read them, so a new call replaces the handlers of any earlier one.
 */
using BraroTo.Message.Impl;
using Newtonsoft.Json;
using System;
using UnityEngine;

namespace BraroTo
{
    public class ProfileBehaviour : RequestBehaviour<GetUserScoreRequest, GetUserScoreResponse>
    {
        private Action<GetUserScoreResponse> callback;
        private Action<bool> errorResult;
        public ProfileBehaviour() { }

        /// <summary>
        /// Lay info user
        /// </summary>
        public void RequestData(string fbUserId, Action<GetUserScoreResponse> callback, Action<bool> errorResult)
        {
            this.errorResult = errorResult;
            this.callback = callback;
            GetUserScoreRequest request = new GetUserScoreRequest();
            request.id = fbUserId;

            PostRequest(request, 3, 1);
        }

        public override void OnError(string error)
        {
            errorResult(false);
        }

        public override void Process(GetUserScoreResponse data)
        {
            // Success needs a non-null response that carries a user and has status 0. Any other
            // status goes to errorResult with false, just as a transport error does.
            if (data != null && data.user != null && data.status == 0)
            {
                callback(data);
            }
            else
            {
                errorResult(false);
            }
        }
    }
}
