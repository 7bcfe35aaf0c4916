// Stand-in for UnityEngine.Networking: there is no network here, so every request ends at once with a connection error
// and no address is ever called.
namespace UnityEngine.Networking
{
    public class UploadHandler { }
    public class UploadHandlerRaw : UploadHandler
    {
        /// <summary>
        /// The data is dropped here, while Unity's handler keeps it as the body it uploads.
        /// </summary>
        public UploadHandlerRaw(byte[] data) { }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        public const string kHttpVerbPOST = "POST";
        public string url { get; }
        public string method { get; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            result = Result.ConnectionError;
            error = "Cannot connect to destination host";
            var op = new UnityWebRequestAsyncOperation();
            op.Complete();
            return op;
        }
    }
}
