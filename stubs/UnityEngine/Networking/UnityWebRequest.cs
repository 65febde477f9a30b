// Stand-in for UnityEngine.Networking's UnityWebRequest, its download and upload handlers, WWWForm and
// UnityWebRequestMultimedia (Unity is not on this machine; README, "Stand-ins"). A request runs on .NET's
// HttpClient (http, https) or reads a file (file:// URLs and plain paths) on a worker thread; its result is
// handed to the main thread (the engine's SynchronizationContext), where isDone turns true and the
// operation completes, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public partial class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";

        static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true })
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan,
        };

        readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>();
        Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        CancellationTokenSource m_Cancel;
        UnityWebRequestAsyncOperation m_Operation;
        long m_Downloaded;
        bool m_Aborted;

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        /// <summary>Seconds; 0 waits for ever.</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public bool isDone { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public ulong downloadedBytes => (ulong)Interlocked.Read(ref m_Downloaded);
        public float downloadProgress { get; private set; } = -1f;
        public ulong uploadedBytes { get; private set; }

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }
        public UnityWebRequest(Uri uri) : this(uri.AbsoluteUri) { }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Get(Uri uri) => Get(uri.AbsoluteUri);

        /// <summary>The text is sent URL-encoded as a form body, as Unity does.</summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            byte[] body = Encoding.UTF8.GetBytes(string.IsNullOrEmpty(postData) ? "" : WebUtility.UrlEncode(postData));
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(body) { contentType = "application/x-www-form-urlencoded" });
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(formData.data) { contentType = formData.contentType });
        }

        public static UnityWebRequest Put(string uri, byte[] bodyData) =>
            new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Operation is not null) throw new InvalidOperationException("UnityWebRequest has already been sent");
            m_Operation = new UnityWebRequestAsyncOperation(this);
            m_Cancel = new CancellationTokenSource();
            if (timeout > 0) m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            var token = m_Cancel.Token;
            Task.Run(() => Run(token));
            return m_Operation;
        }

        public void Abort()
        {
            if (isDone || m_Cancel is null) return;
            m_Aborted = true;
            try { m_Cancel.Cancel(); } catch (ObjectDisposedException) { }
        }

        public void Dispose()
        {
            Abort();
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }

        async Task Run(CancellationToken token)
        {
            Result res = Result.Success;
            string err = null;
            long code = 0;
            var sink = downloadHandler;
            try
            {
                sink?.Begin();
                Uri u = ToUri(url);
                if (u is null || u.IsFile)
                {
                    string path = u is null ? url : FilePath(u);
                    if (!File.Exists(path)) throw new HttpRequestException("Cannot connect to destination host");
                    using (var fs = File.OpenRead(path)) await Copy(fs, sink, fs.Length, token);
                }
                else
                {
                    using (var msg = new HttpRequestMessage(new HttpMethod(method), u))
                    {
                        if (uploadHandler is not null)
                        {
                            msg.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                            if (uploadHandler.contentType is not null)
                                msg.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                            uploadedBytes = (ulong)(uploadHandler.data?.Length ?? 0);
                        }
                        foreach (var h in m_RequestHeaders)
                            if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value)) msg.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        using (var response = await s_Client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead, token))
                        {
                            code = (long)response.StatusCode;
                            var headers = new Dictionary<string, string>();
                            foreach (var h in response.Headers) headers[h.Key] = string.Join(", ", h.Value);
                            foreach (var h in response.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                            m_ResponseHeaders = headers;
                            using (var body = await response.Content.ReadAsStreamAsync(token))
                                await Copy(body, sink, response.Content.Headers.ContentLength ?? -1, token);
                            if (code >= 400)
                            {
                                res = Result.ProtocolError;
                                err = $"HTTP/1.1 {code} {response.ReasonPhrase}";
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                res = Result.ConnectionError;
                err = m_Aborted ? "Request aborted" : "Request timeout";
            }
            catch (Exception e)
            {
                // Any other exception, including one thrown by the download handler, becomes
                // ConnectionError here; Unity reports download handler failures as
                // DataProcessingError, which this stub never sets.
                res = Result.ConnectionError;
                err = e is HttpRequestException && e.InnerException is null ? e.Message : "Cannot connect to destination host";
            }
            sink?.End(res == Result.Success || res == Result.ProtocolError, m_Aborted || res == Result.ConnectionError);
            Finish(res, err, code);
        }

        async Task Copy(Stream from, DownloadHandler sink, long length, CancellationToken token)
        {
            var buffer = new byte[16384];
            int n;
            while ((n = await from.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
            {
                sink?.Receive(buffer, n);
                long total = Interlocked.Add(ref m_Downloaded, n);
                if (length > 0) downloadProgress = (float)total / length;
            }
        }

        void Finish(Result res, string err, long code)
        {
            void done()
            {
                result = res;
                error = err;
                responseCode = code;
                downloadProgress = 1f;
                isDone = true;
                m_Operation.Complete();
            }
            if (Engine.Context is null) done();
            else Engine.Context.Post(_ => done(), null);
        }

        /// <summary>"file:////abs/path" (a path put after "file:///") is read as /abs/path, as Unity does; .NET takes "abs" for a host.</summary>
        static string FilePath(Uri u) =>
            u.IsUnc && !OperatingSystem.IsWindows() ? "/" + u.Host + Uri.UnescapeDataString(u.AbsolutePath) : u.LocalPath;

        static Uri ToUri(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            if (Path.IsPathRooted(text) && !text.Contains("://")) return null;
            return Uri.TryCreate(text, UriKind.Absolute, out var u) ? u : null;
        }
    }

    public partial class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        internal void Complete() => SetDone();
    }

    /// <summary>Receives the body on the request's worker thread.</summary>
    public abstract partial class DownloadHandler : IDisposable
    {
        public bool isDone { get; private set; }
        public virtual byte[] data => null;
        public virtual string text => data is null ? null : Encoding.UTF8.GetString(data);
        public string error { get; protected set; }
        internal virtual void Begin() { }
        internal abstract void Receive(byte[] buffer, int count);
        /// <summary>ok: the body arrived; aborted: the transfer broke off.</summary>
        internal virtual void End(bool ok, bool aborted) { isDone = true; }
        public virtual void Dispose() { }
    }

    public partial class DownloadHandlerBuffer : DownloadHandler
    {
        readonly MemoryStream m_Data = new MemoryStream();
        public override byte[] data { get { lock (m_Data) return m_Data.ToArray(); } }
        internal override void Receive(byte[] buffer, int count) { lock (m_Data) m_Data.Write(buffer, 0, count); }
    }

    /// <summary>Writes the body to a file, making its folder; removeFileOnAbort deletes it when the transfer fails.</summary>
    public partial class DownloadHandlerFile : DownloadHandler
    {
        readonly string m_Path;
        FileStream m_File;
        public bool removeFileOnAbort { get; set; }
        public DownloadHandlerFile(string path) { m_Path = path; }
        /// <summary>
        /// The append flag is ignored: Begin always opens the file with FileMode.Create, which
        /// truncates it, whereas Unity's append true adds to an existing file.
        /// </summary>
        public DownloadHandlerFile(string path, bool append) { m_Path = path; }
        internal override void Begin()
        {
            string dir = Path.GetDirectoryName(m_Path);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            m_File = new FileStream(m_Path, FileMode.Create, FileAccess.Write, FileShare.Read);
        }
        internal override void Receive(byte[] buffer, int count) => m_File.Write(buffer, 0, count);
        internal override void End(bool ok, bool aborted)
        {
            m_File?.Dispose();
            m_File = null;
            if (aborted && removeFileOnAbort && File.Exists(m_Path)) File.Delete(m_Path);
            base.End(ok, aborted);
        }
        public override void Dispose() { m_File?.Dispose(); m_File = null; }
    }

    /// <summary>The clip is a silent placeholder whose length comes from a WAV header when there is one.</summary>
    public partial class DownloadHandlerAudioClip : DownloadHandlerBuffer
    {
        readonly AudioType m_Type;
        public DownloadHandlerAudioClip(string url, AudioType audioType) { m_Type = audioType; }
        public DownloadHandlerAudioClip(Uri uri, AudioType audioType) { m_Type = audioType; }
        public AudioClip audioClip
        {
            get
            {
                byte[] bytes = data;
                if (bytes is null || bytes.Length == 0) return null;
                // Unity decodes the samples according to the audio type; this stub ignores
                // audioType and returns an AudioClip with no samples. A RIFF header of at least 44
                // bytes sets length to the bytes after byte 44 divided by the 32-bit value at
                // offset 28; any other data keeps the clip's default length.
                var clip = new AudioClip();
                if (bytes.Length >= 44 && Encoding.ASCII.GetString(bytes, 0, 4) == "RIFF")
                {
                    int rate = BitConverter.ToInt32(bytes, 28);
                    if (rate > 0) clip.length = (bytes.Length - 44) / (float)rate;
                }
                return clip;
            }
        }
        public static AudioClip GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAudioClip)?.audioClip;
    }

    public static partial class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) =>
            new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET, new DownloadHandlerAudioClip(uri, audioType), null);
        public static UnityWebRequest GetAudioClip(Uri uri, AudioType audioType) => GetAudioClip(uri.AbsoluteUri, audioType);
    }

    public abstract partial class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public virtual void Dispose() { }
    }

    public partial class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
}

namespace UnityEngine
{
    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, MOD = 12, MPEG = 13, OGGVORBIS = 14, WAV = 20 }

    /// <summary>Form fields; with binary data it is sent as multipart/form-data, else URL-encoded.</summary>
    public partial class WWWForm
    {
        readonly List<(string name, byte[] value, string file, string mime)> m_Fields = new List<(string, byte[], string, string)>();
        readonly string m_Boundary = "----UnityFormBoundary" + Guid.NewGuid().ToString("N");
        bool m_Multipart;

        public void AddField(string fieldName, string value) => m_Fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            m_Multipart = true;
            m_Fields.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        public string contentType => m_Multipart ? "multipart/form-data; boundary=" + m_Boundary : "application/x-www-form-urlencoded";

        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                void write(string s) { var b = Encoding.UTF8.GetBytes(s); ms.Write(b, 0, b.Length); }
                if (!m_Multipart)
                {
                    var parts = new List<string>();
                    foreach (var f in m_Fields) parts.Add(WebUtility.UrlEncode(f.name) + "=" + WebUtility.UrlEncode(Encoding.UTF8.GetString(f.value)));
                    write(string.Join("&", parts));
                    return ms.ToArray();
                }
                foreach (var f in m_Fields)
                {
                    write("--" + m_Boundary + "\r\n");
                    write(f.file is null
                        ? $"Content-Disposition: form-data; name=\"{f.name}\"\r\n\r\n"
                        : $"Content-Disposition: form-data; name=\"{f.name}\"; filename=\"{f.file}\"\r\nContent-Type: {f.mime}\r\n\r\n");
                    ms.Write(f.value, 0, f.value.Length);
                    write("\r\n");
                }
                write("--" + m_Boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }
}
