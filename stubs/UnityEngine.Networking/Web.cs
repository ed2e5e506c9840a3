// Stand-in for Unity's web requests: UnityEngine.WWW, UnityEngine.WWWForm and
// UnityEngine.Networking.UnityWebRequest. Requests are real HTTP, sent to the server named in the
// environment variable GAME_SERVER (scheme, host and port replaced, path and query kept); unset, they fail
// as offline. file:// addresses read the local file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// One request, sent when made. A coroutine that yields it waits until isDone. Posts without a
    /// Content-Type header go as a urlencoded form, as in Unity.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.All })
        {
            Timeout = TimeSpan.FromSeconds(30)
        };

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        byte[] body = new byte[0];
        string failure;

        public WWW(string url)
        {
            Start(url, null, null);
        }

        public WWW(string url, WWWForm form)
        {
            Start(url, form.data, form.headers);
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Start(url, postData, headers);
        }

        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }

        /// <summary>Null while running and after success; "404 Not Found", "Cannot resolve destination host"... on failure.</summary>
        public string error { get { return done ? failure : null; } }

        public byte[] bytes { get { return done ? body : new byte[0]; } }

        /// <summary>The body as UTF-8, without a byte order mark.</summary>
        public string text
        {
            get
            {
                byte[] data = bytes;
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        /// <summary>Abandons the request if it is still running.</summary>
        public void Dispose()
        {
            if (!done) { cancel.Cancel(); }
        }

        void Start(string address, byte[] postData, Dictionary<string, string> headers)
        {
            if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                ReadFile(address.Substring("file://".Length));
                return;
            }

            string server = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(server))
            {
                Finish(null, "Cannot resolve destination host");
                return;
            }

            Uri target;
            try
            {
                Uri original = new Uri(address);
                if (original.Scheme != Uri.UriSchemeHttp && original.Scheme != Uri.UriSchemeHttps)
                {
                    Finish(null, "Unsupported protocol");
                    return;
                }
                Uri baseUri = new Uri(server);
                target = new Uri(baseUri.GetLeftPart(UriPartial.Authority) + baseUri.AbsolutePath.TrimEnd('/') + original.PathAndQuery);
            }
            catch (UriFormatException)
            {
                Finish(null, "Malformed URL");
                return;
            }

            HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> header in headers)
                {
                    if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && request.Content != null)
                    {
                        request.Content.Headers.Remove("Content-Type");
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", header.Value);
                    }
                    else
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }
            }
            Task.Run(() => Send(request));
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
                {
                    byte[] data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    Finish(data, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
            }
            catch (OperationCanceledException)
            {
                Finish(null, cancel.IsCancellationRequested ? "Request aborted" : "Request timeout");
            }
            catch (HttpRequestException)
            {
                Finish(null, "Cannot connect to destination host");
            }
            finally
            {
                request.Dispose();
            }
        }

        void ReadFile(string path)
        {
            // "file:///" + "/abs/path" gives extra slashes; "file:///C:/x" keeps a drive letter.
            while (path.StartsWith("//")) { path = path.Substring(1); }
            if (path.Length > 2 && path[0] == '/' && path[2] == ':') { path = path.Substring(1); }
            if (File.Exists(path))
            {
                Finish(File.ReadAllBytes(path), null);
            }
            else
            {
                Finish(null, "Couldn't open file " + path);
            }
        }

        void Finish(byte[] data, string errorText)
        {
            body = data ?? new byte[0];
            failure = errorText;
            done = true;
        }
    }

    /// <summary>
    /// Form fields for a post: a urlencoded form while it holds only text fields, multipart/form-data once
    /// binary data is added, as in Unity.
    /// </summary>
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
        readonly string boundary = "form-" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            files.Add(Tuple.Create(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        /// <summary>The encoded body.</summary>
        public byte[] data
        {
            get
            {
                using (HttpContent content = Build())
                {
                    return content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
            }
        }

        /// <summary>The Content-Type header that goes with data.</summary>
        public Dictionary<string, string> headers
        {
            get
            {
                using (HttpContent content = Build())
                {
                    return new Dictionary<string, string> { { "Content-Type", content.Headers.ContentType.ToString() } };
                }
            }
        }

        HttpContent Build()
        {
            if (files.Count == 0)
            {
                return new FormUrlEncodedContent(fields);
            }
            MultipartFormDataContent multipart = new MultipartFormDataContent(boundary);
            foreach (KeyValuePair<string, string> field in fields)
            {
                multipart.Add(new StringContent(field.Value), field.Key);
            }
            foreach (Tuple<string, byte[], string, string> file in files)
            {
                ByteArrayContent part = new ByteArrayContent(file.Item2);
                part.Headers.TryAddWithoutValidation("Content-Type", file.Item4);
                multipart.Add(part, file.Item1, file.Item3);
            }
            return multipart;
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        /// <summary>Escapes for a URL query; a space becomes '+'.</summary>
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
