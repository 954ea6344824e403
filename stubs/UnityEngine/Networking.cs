// Stand-in for the Unity engine: web requests (UnityWebRequest, WWW) over HttpClient and file://, async operations.
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal Task task;
        public bool isDone => task == null || task.IsCompleted;
    }

    internal sealed class Reply
    {
        internal byte[] data = new byte[0];
        internal string error;
        internal long code;

        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        internal static async Task<Reply> Fetch(string url)
        {
            var r = new Reply();
            try
            {
                if (url.StartsWith("file://")) { r.data = File.ReadAllBytes(new Uri(url).LocalPath); r.code = 200; }
                else
                {
                    var m = await http.GetAsync(url).ConfigureAwait(false);
                    r.code = (long)m.StatusCode;
                    r.data = await m.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!m.IsSuccessStatusCode) r.error = "HTTP/1.1 " + r.code + " " + m.ReasonPhrase;
                }
            }
            catch (Exception e) { r.error = e.Message; }
            return r;
        }
    }

    public class WWW : IEnumerator
    {
        readonly Task<Reply> t;
        public WWW(string url) => t = Reply.Fetch(url);
        public bool isDone => t.IsCompleted;
        public byte[] bytes => t.Result.data;
        public string text => Encoding.UTF8.GetString(bytes);
        public string error => t.Result.error;
        public Texture2D texture
        {
            get
            {
                var b = bytes;
                // Unity decodes the image; this stub only reads the width and height from a PNG
                // header and returns a blank texture of that size, or an 8x8 one for any other
                // data.
                return b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G' ? new Texture2D(BE(b, 16), BE(b, 20)) : new Texture2D(8, 8);
            }
        }
        static int BE(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
        public bool MoveNext() => !isDone;
        public object Current => null;
        public void Reset() { }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        string url;
        Task<Reply> t;
        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };
        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { task = t = Reply.Fetch(url) };
        public bool isNetworkError => t.Result.code == 0;
        public bool isHttpError => t.Result.code >= 400;
        public string error => t.Result.error;
        public DownloadHandler downloadHandler => new DownloadHandler { text = Encoding.UTF8.GetString(t.Result.data) };
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation { }
}
