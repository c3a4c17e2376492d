// Stand-in for UnityEngine's WWW (Unity engine, not rebuilt): a download of a file:// URL, read at
// once (other URLs fail), or a POST of the given bytes and headers through HttpClient; isDone once
// the answer (or the failure) is in, error holds the failure.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly Task _request = Task.CompletedTask;

        public WWW(string url)
        {
            var path = url.StartsWith("file://", StringComparison.Ordinal) ? url.Substring("file://".Length) : null;
            if (path != null && File.Exists(path))
            {
                text = File.ReadAllText(path);
            }
            else
            {
                error = "can not load " + url;
            }
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var content = new ByteArrayContent(postData);
            foreach (var header in headers)
            {
                content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            _request = Send(url, content);
        }

        public bool isDone => _request.IsCompleted;
        public float uploadProgress => isDone ? 1f : 0f;
        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }

        private async Task Send(string url, HttpContent content)
        {
            try
            {
                using (var response = await Client.PostAsync(url, content))
                {
                    text = await response.Content.ReadAsStringAsync();
                    error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (HttpRequestException e)
            {
                error = e.Message;
            }
        }

        public void Dispose()
        {
        }
    }
}
