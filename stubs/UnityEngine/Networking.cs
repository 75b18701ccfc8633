// Stand-in for Unity's web requests (UnityWebRequest, WWW): nothing leaves the machine. A request
// fails at once with a network error, as when no server can be reached.
using System;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text
        {
            get { return ""; }
        }
    }

    public class UnityWebRequest : IDisposable
    {
        readonly string url;

        UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public bool isDone { get; private set; }

        public bool isNetworkError { get; private set; }

        public bool isHttpError
        {
            get { return false; }
        }

        public string error { get; private set; }

        public long responseCode
        {
            get { return 0; }
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public AsyncOperation SendWebRequest()
        {
            Debug.Log("UnityWebRequest " + url + ": no network");
            isDone = true;
            isNetworkError = true;
            error = "Cannot resolve destination host";
            return new AsyncOperation(null, -1) { isDone = true, progress = 1f };
        }

        /// <summary>
        /// Unity's Dispose frees the request's native resources; this stub's does nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

namespace UnityEngine
{
    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }
    }
}
