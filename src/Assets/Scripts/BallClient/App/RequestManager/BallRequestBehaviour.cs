/*
 * Generic base behaviour that posts one request at a time and hands the decoded reply to a
 * subclass. PostRequest picks the server URL, sets the loading flag and starts IPostRequest. That
 * coroutine MsgPack-encodes the request without type information, sends it, and decodes the body
 * into Res. Subclasses override Process for replies and OnError for network failures.
 */
using GameDevWare.Serialization;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class BallRequestBehaviour<Req, Res> : MonoBehaviour where Req : BallClient.BallRequest where Res : BallClient.BallResponse
{
    /// <summary>
    /// Set by PostRequest and cleared when the send completes; while it is set, further PostRequest
    /// calls return without sending.
    /// </summary>
    private bool loading = false;

    public virtual void OnError(string error)
    {
        Debug.LogError("OnError " + error);
    }

    public virtual void Process(Res data)
    {
        
    }

    /// <summary>
    /// The timeout is in seconds, as UnityWebRequest.timeout expects.
    /// </summary>
    public void PostRequest(Req request, int timeout = 10)
    {
        if(loading)
        {
            return;

        }

        string url = "https://game-server.example/api1/bs/pack";
        // The test URL is used only when the ServerTest key exists and holds 1; with no key the
        // default URL stays.
        if(PlayerPrefs.HasKey("ServerTest"))
        {
            if (PlayerPrefs.GetInt("ServerTest", 1) == 1)
            {
                url = "https://test-server.example/api1/as/pack";
            }
        }

        loading = true;
        StartCoroutine(IPostRequest(url, request, timeout));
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
                byte[] results = www.downloadHandler.data;
            }
        }
    }

    private IEnumerator IPostRequest(string url, Req request, int timeout)
    {
        using (var uwr = new UnityWebRequest(url, "POST"))
        {
            uwr.timeout = timeout;

            MemoryStream writeResponse = new MemoryStream();
            MsgPack.Serialize(request, writeResponse, SerializationOptions.SuppressTypeInformation);
            byte[] toSend = writeResponse.ToArray();

            uwr.uploadHandler = new UploadHandlerRaw(toSend);
            uwr.downloadHandler = new DownloadHandlerBuffer();

            uwr.SetRequestHeader("Content-Type", "application/json");

            yield return uwr.Send();
            // Cleared before dispatch so that Process or OnError can start a new request from
            // inside the callback.
            loading = false;

            if (uwr.isNetworkError)
            {
                Debug.LogError("Error While Sending: " + uwr.error);
                loading = false;
                OnError(uwr.error);

            }
            else
            {
                byte[] data = uwr.downloadHandler.data;
                MemoryStream stream = new MemoryStream(data);
                Res res = MsgPack.Deserialize<Res>(stream);

                BPDebug.LogMessage("Request sucess: " + res.status);
                loading = false;
                Process(res);
            }


        }
    }
}
