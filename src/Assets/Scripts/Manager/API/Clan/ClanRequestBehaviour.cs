/*
 * Generic Unity component that posts one clan request and hands the decoded reply to overridable
 * hooks. PostRequest picks the server address, stores the timeout and retry limit, and starts
 * IPostRequest. The coroutine sends the request as MessagePack; on success it decodes the bytes as
 * Res and calls Process, and on a network or HTTP error it switches address and restarts itself
 * until the retry limit is reached, then calls OnError.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using GameDevWare.Serialization;
using System;
using Localization;
using UnityEngine.Events;

namespace Clan
{

    public class ClanRequestBehaviour<Req, Res> : MonoBehaviour
        where Req : ClanBaseRequest
        where Res : ClanBaseResponse

    {
        /// <summary>
        /// Reached only after the last attempt fails; the default just logs.
        /// </summary>
        public virtual void OnError(string error)
        {
            Debug.LogError("OnError " + error);
        }

        /// <summary>
        /// Receives the decoded reply, or null when the body was empty.
        /// </summary>
        public virtual void Process(Res data)
        {

        }

        /// <summary>
        /// urlIdx persists on the component, so a later PostRequest starts from the last switched
        /// address.
        /// </summary>
        private int urlIdx;
        private string url;
        private int timeout;
        private string testUrl = "http://test.game-server.example/api1/mihawk/pack";
        private string[] prodUrls = new string[]
        {
            "http://as2.game-server.example/api1/mihawk/pack",
            "http://as1.game-server.example/api1/mihawk/pack",
        };

        private void InitUrl()
        {
            // The test address wins only when the ServerTest pref exists and equals 1.
            if (PlayerPrefs.HasKey("ServerTest") && PlayerPrefs.GetInt("ServerTest", 1) == 1)
            {
                url = testUrl;
            }
            else
            {
                url = prodUrls[urlIdx];
            }
        }

        private void SwitchUrl()
        {
            if (PlayerPrefs.HasKey("ServerTest") && PlayerPrefs.GetInt("ServerTest", 1) == 1)
            {
                url = testUrl;
            }
            else
            {
                // Round-robin: with two addresses urlIdx goes 0, 1, 0.
                urlIdx = (urlIdx + 1) % prodUrls.Length;
                url = prodUrls[urlIdx];
            }
        }

        int tryRequest = 1;
        int tryRequestMax = 1;

        /// <summary>
        /// timeout is in seconds, per UnityWebRequest; with tryRequest starting at 1, tryRequestMax
        /// 3 gives three sends before OnError.
        /// </summary>
        public void PostRequest(Req request, int timeout = 5, int tryRequestMax = 1)
        {
            InitUrl();
            Debug.Log("URL : " + url);

            AnalysticManager.Instance.PercentDropHttpReq("HttpReq", url);

            this.tryRequestMax = tryRequestMax;
            this.timeout = timeout;
            StartCoroutine(IPostRequest(request, timeout));
        }

        IEnumerator IPostRequest(Req request, int timeout)
        {
            using (UnityWebRequest uwr = new UnityWebRequest(url, "POST"))
            {
                uwr.timeout = timeout;
                var stream = new MemoryStream();

                // Type tags are suppressed, but the type property still goes out as an ordinary
                // value.
                MsgPack.Serialize(request, stream, SerializationOptions.SuppressTypeInformation);
                var body = stream.ToArray();
                uwr.uploadHandler = new UploadHandlerRaw(body);
                uwr.downloadHandler = new DownloadHandlerBuffer();
                uwr.SetRequestHeader("Content-Type", "application/json");

                yield return uwr.SendWebRequest();
                if (uwr.isNetworkError || uwr.isHttpError)
                {
                    AnalysticManager.Instance.PercentDropHttpReq("HttpReqFail", url);

                    Debug.LogError("Error While Sending: " + uwr.error);
                    // The retry resends the same request object to the newly switched URL.
                    if(tryRequest < tryRequestMax)
                    {
                        SwitchUrl();
                        Debug.LogError("Try request again: " + request.type + ". Using url: " + url);

                        StartCoroutine(IPostRequest(request, timeout));
                        tryRequest++;
                    }
                    else
                    {
                        OnError(LocalizationManager.Instance.GetLocalizedValue(LocalizationKey.msg_check_internet));
                    }
                }
                else
                {
                    AnalysticManager.Instance.PercentDropHttpReq("HttpReqSuccess", url);
                    var bytes = uwr.downloadHandler.data;
                    // Empty bodies skip decoding, so Process overrides must accept null.
                    if (bytes.Length > 0)
                    {
                        MemoryStream stream2 = new MemoryStream(bytes);
                        var data = GameDevWare.Serialization.MsgPack.Deserialize<Res>(stream2);

                        Process(data);
                    }
                    else
                    {
                        Process(null);
                    }
                }
            }
        }

    }
}
