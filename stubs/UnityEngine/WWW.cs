// Stand-in for UnityEngine's WWW and WWWForm (Unity engine, not rebuilt): file URLs read at once, http(s) fetched with HttpClient in the background.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Http = new HttpClient();
        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private readonly Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        private volatile bool m_Done;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Task.Run(() => Fetch(postData, headers));
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
            (m_Bytes, m_Error, m_Done) = File.Exists(path) ? (File.ReadAllBytes(path), null, true) : (m_Bytes, "file not found", true);
        }

        public string url { get; }
        public bool isDone => m_Done;
        public float progress => m_Done ? 1f : 0f;
        public string error => m_Done ? m_Error : null;
        public byte[] bytes => m_Done ? m_Bytes : new byte[0];
        public int bytesDownloaded => bytes.Length;
        public string text => new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd();
        public Dictionary<string, string> responseHeaders => m_Done ? m_ResponseHeaders : new Dictionary<string, string>();
        public override bool keepWaiting => !m_Done;
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");
        public void Dispose() => m_Cancel.Cancel();

        private async Task Fetch(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                using (var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url))
                {
                    request.Content = postData != null ? new ByteArrayContent(postData) : null;
                    request.Content?.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string>())
                    {
                        if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            request.Content.Headers.Remove(h.Key);
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else
                        {
                            request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                    using (HttpResponseMessage response = await s_Http.SendAsync(request, m_Cancel.Token).ConfigureAwait(false))
                    {
                        m_Bytes = await response.Content.ReadAsByteArrayAsync(m_Cancel.Token).ConfigureAwait(false);
                        m_ResponseHeaders["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers.Concat(response.Content.Headers))
                        {
                            m_ResponseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        }
                        m_Error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            finally
            {
                m_Done = true;
            }
        }
    }

    public class WWWForm
    {
        private readonly List<(string Name, byte[] Data, string FileName, string Type)> m_Fields = new List<(string, byte[], string, string)>();
        private readonly string m_Boundary = "UnityBoundary" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) => AddField(fieldName, value, Encoding.UTF8);
        public void AddField(string fieldName, string value, Encoding e) => m_Fields.Add((fieldName, e.GetBytes(value ?? ""), null, "text/plain; charset=\"" + e.WebName + "\""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
        {
            m_Fields.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        private bool Multipart => m_Fields.Any(f => f.FileName != null);
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded" };

        // URL-encoded fields, or multipart/form-data once binary data was added.
        public byte[] data
        {
            get
            {
                if (!Multipart)
                {
                    return Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => WWW.EscapeURL(f.Name) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.Data)))));
                }
                var stream = new MemoryStream();
                foreach (var f in m_Fields)
                {
                    string head = "--" + m_Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Name + "\""
                        + (f.FileName != null ? "; filename=\"" + f.FileName + "\"" : "") + "\r\nContent-Type: " + f.Type + "\r\n\r\n";
                    stream.Write(Encoding.UTF8.GetBytes(head));
                    stream.Write(f.Data);
                    stream.Write(Encoding.UTF8.GetBytes("\r\n"));
                }
                stream.Write(Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n"));
                return stream.ToArray();
            }
        }
    }
}
