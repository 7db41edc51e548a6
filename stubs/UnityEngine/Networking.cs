// Stand-in for Unity's web requests (not the engine's own): real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

// The scripts import these two namespaces and use nothing in them.
namespace UnityEngine.SceneManagement { internal static class Unused { } }
namespace UnityEngine.PlayerLoop { internal static class Unused { } }

namespace UnityEngine.Networking
{
    public class UploadHandler { internal byte[] data; }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }

    public class DownloadHandler
    {
        internal byte[] data = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation
    {
        internal Task task;
        public bool isDone => task.IsCompleted;
        internal void Wait() => task.Wait();
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
        public string url, method;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public long responseCode { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        /// <summary>
        /// Unlike Unity, which sets a form-urlencoded Content-Type here, this stub sends no
        /// Content-Type unless SetRequestHeader adds one.
        /// </summary>
        public static UnityWebRequest PostWwwForm(string uri, string form)
        {
            return new UnityWebRequest(uri, "POST")
            {
                uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(form ?? "")),
                downloadHandler = new DownloadHandlerBuffer()
            };
        }

        public void SetRequestHeader(string name, string value) => _headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { task = Send() };

        async Task Send()
        {
            // A device with no network (GAME_OFFLINE=1) gets a connection error from every request.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                result = Result.ConnectionError;
                error = "Cannot connect to destination host";
                return;
            }
            try
            {
                var message = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.data);
                    if (_headers.TryGetValue("Content-Type", out var type)) message.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                }
                foreach (var h in _headers)
                    if (h.Key != "Content-Type") message.Headers.TryAddWithoutValidation(h.Key, h.Value);
                var response = await Client.SendAsync(message).ConfigureAwait(false);
                responseCode = (long)response.StatusCode;
                var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (downloadHandler != null) downloadHandler.data = body;
                result = responseCode >= 400 ? Result.ProtocolError : Result.Success;
                if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException || e is UriFormatException)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
        }

        /// <summary>
        /// Does nothing in this stub, whereas Unity's Dispose frees the request's native resources.
        /// </summary>
        public void Dispose() { }
    }
}
