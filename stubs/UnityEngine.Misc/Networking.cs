// Stand-in for the engine's web requests (UnityEngine.Networking): there is no network here, so a file:// address
// is read from disk and any other address ends with an error, as a failed download would.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public string url { get; set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public float downloadProgress => isDone ? 1f : 0f;
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                var uri = new Uri(url);
                if (!uri.IsFile) throw new IOException("Cannot connect to destination host");
                downloadHandler.data = File.ReadAllBytes(uri.LocalPath);
            }
            catch (Exception e) { error = e.Message; }
            isDone = true;
            var op = new UnityWebRequestAsyncOperation();
            op.Finish();
            return op;
        }

        public void Dispose() { }
    }
}
