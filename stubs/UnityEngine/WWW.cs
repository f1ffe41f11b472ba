// Stand-in for UnityEngine.WWW (outside code, not in the repository). Makes real HTTP requests with
// System.Net.Http in the background; a coroutine that yields it resumes once isDone.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        // No cookie store: as in Unity, cookies travel only in the headers the caller passes.
        private static readonly HttpClient sClient = new HttpClient(new HttpClientHandler { UseCookies = false });

        private readonly string mUrl;
        private readonly CancellationTokenSource mCancel = new CancellationTokenSource();
        private volatile bool mDone;
        private string mError;
        private byte[] mBytes;
        private Dictionary<string, string> mResponseHeaders = new Dictionary<string, string>();

        // GET.
        public WWW(string url)
            : this(url, null, null)
        {
        }

        // POST of the body with the headers; Content-Type goes on the body, and defaults to a form as in Unity.
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            mUrl = url;
            Dictionary<string, string> sent = headers == null ? null : new Dictionary<string, string>(headers);
            Task.Run(() => Run(postData, sent));
        }

        private async Task Run(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, mUrl);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> header in headers)
                    {
                        if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            if (request.Content != null)
                                request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
                        }
                        else
                        {
                            request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                }
                using (HttpResponseMessage response = await sClient.SendAsync(request, mCancel.Token))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync(mCancel.Token);
                    // Keys upper-case, a repeated header keeping its last value, and the status line as
                    // "STATUS", as Unity 4 did.
                    Dictionary<string, string> received = new Dictionary<string, string>();
                    received["STATUS"] = "HTTP/" + response.Version.ToString(2) + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
                        foreach (string value in header.Value)
                            received[header.Key.ToUpperInvariant()] = value;
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers)
                        foreach (string value in header.Value)
                            received[header.Key.ToUpperInvariant()] = value;
                    mBytes = body;
                    mResponseHeaders = received;
                    if (!response.IsSuccessStatusCode)
                        mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                mError = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            mDone = true;
        }

        public bool isDone
        {
            get { return mDone; }
        }

        // 0 until the request finishes, then 1.
        public float progress
        {
            get { return mDone ? 1f : 0f; }
        }

        // null while running and on success; the failure, or the status such as "404 Not Found", otherwise.
        public string error
        {
            get { return mDone ? mError : null; }
        }

        public byte[] bytes
        {
            get { return mDone && mBytes != null ? mBytes : new byte[0]; }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return mDone ? mResponseHeaders : new Dictionary<string, string>(); }
        }

        // A blank texture: the image is not decoded.
        public Texture2D texture
        {
            get { return new Texture2D(); }
        }

        // Cancels a request still running; what has arrived stays readable.
        public void Dispose()
        {
            if (!mDone)
                mCancel.Cancel();
        }
    }
}
