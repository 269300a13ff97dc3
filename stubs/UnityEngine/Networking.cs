// Stand-in for Unity's UnityEngine.Networking (UnityWebRequest, its upload/download handlers, WWWForm,
// CertificateHandler, UnityWebRequestMultimedia). Real HTTP through System.Net.Http on a background
// thread; the result lands on the loop thread the frame after, with errors worded as Unity words them.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        CancellationTokenSource cts;

        public string url;
        public string method;
        /// <summary>Seconds; 0 waits for ever.</summary>
        public int timeout;
        public bool useHttpContinue = true;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public UnityWebRequest(string url) : this(url, "GET") { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string url) =>
            new UnityWebRequest(url, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            cts = new CancellationTokenSource();
            if (timeout > 0) cts.CancelAfter(TimeSpan.FromSeconds(timeout));
            var op = new UnityWebRequestAsyncOperation(this);
            var ct = cts.Token;
            Task.Run(() => Run(op, ct));
            return op;
        }

        async Task Run(UnityWebRequestAsyncOperation op, CancellationToken ct)
        {
            long code = 0; string err = null; byte[] body = null;
            try
            {
                // As Unity does, an address without a scheme is taken as http.
                var uri = url.Contains("://") ? url : "http://" + url;
                using var req = new HttpRequestMessage(new HttpMethod(method), uri);
                if (uploadHandler?.data != null) req.Content = new ByteArrayContent(uploadHandler.data);
                req.Headers.ExpectContinue = useHttpContinue && req.Content != null;
                foreach (var h in headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                    {
                        req.Content.Headers.Remove(h.Key);
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using var res = await client.SendAsync(req, ct);
                code = (int)res.StatusCode;
                body = await res.Content.ReadAsByteArrayAsync(ct);
                if (code >= 400)
                    err = "HTTP/1.1 " + code + " " + (string.IsNullOrEmpty(res.ReasonPhrase) ? (HttpStatusCode)(int)code : res.ReasonPhrase);
            }
            catch (Exception e)
            {
                code = 0;
                err = e is OperationCanceledException ? "Request timeout"
                    : e is NotSupportedException ? "Unsupported Protocol"
                    : e is UriFormatException || e is InvalidOperationException ? "Malformed URL"
                    : ((e as HttpRequestException)?.HttpRequestError ?? (e as HttpIOException)?.HttpRequestError) switch
                    {
                        HttpRequestError.NameResolutionError => "Cannot resolve destination host",
                        HttpRequestError.ConnectionError => "Cannot connect to destination host",
                        HttpRequestError.SecureConnectionError => "Unable to complete SSL connection",
                        HttpRequestError.ResponseEnded => "Received no data in response",
                        _ => "Unknown Error",
                    };
            }
            UnityEngine.MainThread.Post(() =>
            {
                if (cts == null) return; // disposed meanwhile
                responseCode = code; error = err;
                isHttpError = code >= 400;
                isNetworkError = err != null && !isHttpError;
                downloadHandler?.Receive(body ?? new byte[0], this);
                isDone = true;
                op.Finish();
            });
        }

        public void Dispose()
        {
            cts?.Cancel(); cts = null;
            uploadHandler?.Dispose(); downloadHandler?.Dispose();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
    }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; private set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
        internal virtual void Receive(byte[] bytes, UnityWebRequest request) => data = bytes;
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    /// <summary>The texture is a blank placeholder named after the address, sized as the PNG/JPEG header says (8x8 otherwise).</summary>
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get; private set; }
        public DownloadHandlerTexture() { }
        /// <summary>
        /// The readable flag is ignored here. In Unity it sets whether the downloaded texture can
        /// still be read from script.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }

        internal override void Receive(byte[] d, UnityWebRequest request)
        {
            base.Receive(d, request);
            if (request.error != null || d.Length == 0) return;
            texture = new Texture2D(8, 8) { name = request.url };
            texture.LoadImage(d);
        }
    }

    /// <summary>The clip is a silent placeholder named after the address.</summary>
    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        public AudioClip audioClip { get; private set; }
        /// <summary>
        /// Both arguments are ignored here, and the clip is named after request.url when the
        /// response arrives. Unity uses audioType to choose how the data is decoded.
        /// </summary>
        public DownloadHandlerAudioClip(string url, AudioType audioType) { }

        internal override void Receive(byte[] d, UnityWebRequest request)
        {
            base.Receive(d, request);
            if (request.error == null && d.Length > 0) audioClip = new AudioClip(request.url);
        }

        public static AudioClip GetContent(UnityWebRequest www) => ((DownloadHandlerAudioClip)www.downloadHandler).audioClip;
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) =>
            new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAudioClip(uri, audioType) };
    }

    public class CertificateHandler : IDisposable
    {
        /// <summary>
        /// Nothing in this stub calls ValidateCertificate, and UnityWebRequest here has no field to
        /// attach a handler. HTTPS certificates go through HttpClient's default checks. In Unity, a
        /// handler set on a request's certificateHandler decides whether each server certificate is
        /// accepted.
        /// </summary>
        protected virtual bool ValidateCertificate(byte[] certificateData) => false;
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    /// <summary>Form fields sent url-encoded, as Unity's WWWForm does without binary fields.</summary>
    public class WWWForm
    {
        readonly StringBuilder sb = new StringBuilder();

        public void AddField(string fieldName, string value) =>
            sb.Append(sb.Length > 0 ? "&" : "").Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));

        public byte[] data => Encoding.UTF8.GetBytes(sb.ToString());
    }
}
