/*
 * Same posting pipeline as ARRequestBehaviour, but for BaseRequest and BaseResponse types. It has
 * two production URLs and a 3-second default timeout. A loading flag makes PostRequest ignore
 * calls while it is set. Each successful HTTP reply is reported to the analytics singleton before
 * decoding.
 */
using BraroTo.Message;
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using GameDevWare.Serialization;
using UnityEngine.Networking;

public class RequestBehaviour<Req, Res> : MonoBehaviour
where Req : BaseRequest
where Res : BaseResponse
{
    int urlIdx = 0;
    string url;
    /// <summary>
    /// While this is true, PostRequest returns without sending. The coroutine clears it before
    /// handing over each outcome.
    /// </summary>
    bool loading;
    Req request;
    int timeout;
    string testUrl = "http://test-server.example/api1/as/pack";
    string[] prodUrls = new string[]
    {
        "http://as1.game-server.example/api1/as/pack",
        "http://as2.game-server.example/api1/as/pack"
    };
    int tryRequest = 1;
    int tryRequestMax = 1;

    private void InitUrl()
    {
        if (PlayerPrefs.HasKey("ServerTest") && PlayerPrefs.GetInt("ServerTest", 1) == 1)
        {
            url = testUrl;
            return;
        }
        url = prodUrls[urlIdx];
    }

    private void SwitchUrl()
    {
        if (PlayerPrefs.HasKey("ServerTest") && PlayerPrefs.GetInt("ServerTest", 1) == 1)
        {
            url = testUrl;
            return;
        }

        // With two URLs the index goes 0, 1, 0, so each retry alternates between servers.
        urlIdx = ((urlIdx + 1) % prodUrls.Length);
        url = prodUrls[urlIdx];
    }

    public virtual void OnError(string error)
    {
        Debug.LogError("OnError " + error);
    }

    public virtual void Process(Res data)
    {
       
    }

    /// <summary>
    /// Ignores msType and priority and uses the default timeout and try count.
    /// </summary>
    public void PostRequest(Req request, BraroTo.MsType msType, BraroTo.Priority priority) { PostRequest(request); }
    public void PostRequest(Req request, int timeout = 3, int tryRequestMax = 1)
    {

        // A call dropped here gets neither Process nor OnError.
        if (loading)
        {
            return;
        }

        InitUrl();

        this.tryRequestMax = tryRequestMax;
        this.request = request;
        this.timeout = timeout;
        StartCoroutine(IPostRequest(request, timeout));
    }

    public IEnumerator GetRequest(string url)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.Send();

            if (www.isNetworkError)
            {
                Debug.LogError(www.error);
            }
            else
            {
                var result = www.downloadHandler.data;
            }
        }
    }

    IEnumerator IPostRequest(Req request, int timeout)
    {

        using (UnityWebRequest uwr = new UnityWebRequest(url, "POST"))
        {
            uwr.timeout = timeout;
            MemoryStream stream = new MemoryStream();
            MsgPack.Serialize(request, stream, SerializationOptions.SuppressTypeInformation);
            var b = stream.ToArray();

            uwr.uploadHandler = new UploadHandlerRaw(b);
            uwr.downloadHandler = new DownloadHandlerBuffer();
            uwr.SetRequestHeader("Content-Type", "application/json");
            yield return uwr.SendWebRequest();
            
            
            if (uwr.isNetworkError || uwr.isHttpError)
            {
                Debug.LogError("Error While Sending: " + uwr.error);
                // Cleared before the retry or OnError, so a handler that posts again from OnError
                // is not ignored.
                loading = false;
                if (tryRequest < tryRequestMax)
                {
                    SwitchUrl();
                    Debug.LogError("Try request again: " + request.type + ". Using url: " + url);
                    // This attempt ends here, and the result comes from the restarted coroutine.
                    StartCoroutine(IPostRequest(request, timeout));
                    ++tryRequest;
                }
                else
                {
                    OnError(uwr.error);
                }
            }
            else
            {
                // Recorded before decoding, so an empty body still counts as a success here.
                Singleton<AnalysticManager>.Instance.PercentDropHttpReq("HttpReqSuccess", url);
                var result = uwr.downloadHandler.data;
                if (result.Length == 0)
                {
                    loading = false;
                    Process(null);
                    yield break;
                }

                Debug.Log(result.Length);
                MemoryStream memoryStream = new MemoryStream(result);
                Res res = MsgPack.Deserialize<Res>(memoryStream);


                Debug.Log("Request sucess: " + res.status);
                // Cleared before Process, so a handler can post a new request from within it.
                loading = false;
                Process(res);

            }



        }
    }

}
