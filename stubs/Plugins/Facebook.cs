// Stand-in for the Facebook SDK: it signs in a stand-in user, and keeps the photos posted, answering
// each with an id.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod { GET, POST }

    public interface ILoginResult
    {
        string Error { get; }
    }

    public interface IGraphResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public static class FB
    {
        public static bool IsLoggedIn;
        public static readonly List<WWWForm> photos = new List<WWWForm>();

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Signs in at once and calls back with no error, unlike the Facebook SDK, where the
            // user sees a dialog and may cancel.
            IsLoggedIn = true;
            callback(new Result());
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            if (!IsLoggedIn)
            {
                callback(new Result { Error = "not logged in" });
                return;
            }
            photos.Add(formData);
            callback(new Result { RawResult = "{\"id\":\"" + photos.Count + "\"}" });
        }

        class Result : ILoginResult, IGraphResult
        {
            public string Error { get; set; }
            public string RawResult { get; set; }
        }
    }
}
