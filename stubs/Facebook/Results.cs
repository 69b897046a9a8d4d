// Stand-in for the Facebook SDK's result types (Facebook.Unity.IResult, ILoginResult, IGraphResult, IAppRequestResult,
// IShareResult): one result class that succeeded (with its data and, for a picture, its texture), was cancelled by the user
// or failed with an error.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Unlike the SDK's IResult, this interface has no Cancelled flag, so a cancel shows only as a
    /// "cancelled" entry set to true in ResultDictionary.
    /// </summary>
    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    internal sealed class FacebookResult : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
    {
        private FacebookResult(string error, IDictionary<string, object> resultDictionary, string rawResult, Texture2D texture = null)
        {
            Texture = texture;
            Error = error;
            ResultDictionary = resultDictionary;
            RawResult = rawResult;
        }

        public string Error { get; }

        public IDictionary<string, object> ResultDictionary { get; }

        public string RawResult { get; }

        public Texture2D Texture { get; }

        internal static FacebookResult Succeeded(IDictionary<string, object> resultDictionary, Texture2D texture)
        {
            // RawResult is rebuilt here by serialising the dictionary with Newtonsoft.Json, where
            // the SDK hands back the response text it received.
            return new FacebookResult(null, resultDictionary, Newtonsoft.Json.JsonConvert.SerializeObject(resultDictionary), texture);
        }

        internal static FacebookResult Cancelled()
        {
            return new FacebookResult(null, new Dictionary<string, object> { { "cancelled", true } }, "{\"cancelled\":true}");
        }

        internal static FacebookResult Failed(string error)
        {
            return new FacebookResult(error, new Dictionary<string, object> { { "error", error } }, "{\"error\":\"" + error + "\"}");
        }
    }
}
