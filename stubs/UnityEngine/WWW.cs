// Stand-in for the Unity engine (UnityEngine): WWW web requests (System.Net.Http in the background) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        // Default handler: the default proxy settings apply, so http_proxy is honoured.
        static readonly HttpClient client = new HttpClient();

        volatile bool done;
        string err;
        byte[] data;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Task.Run(() => Fetch(url, postData, headers));
        }

        // Set last, after error and bytes, so a thread that sees it true sees the result.
        public bool isDone { get { return done; } }
        public string error { get { return err; } }
        public byte[] bytes { get { return data; } }
        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    data = File.ReadAllBytes(new Uri(url).LocalPath);
                    return;
                }
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                }
                if (headers != null)
                {
                    foreach (var h in headers)
                    {
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                        {
                            request.Content.Headers.Remove(h.Key);
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                }
                using (var response = await client.SendAsync(request))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        err = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                err = e.Message;
            }
            finally
            {
                done = true;
            }
        }

        public void Dispose()
        {
            data = null;
        }
    }

    /// <summary>
    /// This WWWForm holds only an empty headers dictionary; Unity's also has AddField and
    /// AddBinaryData and builds the post data from them.
    /// </summary>
    public class WWWForm
    {
        public Dictionary<string, string> headers = new Dictionary<string, string>();
    }
}
