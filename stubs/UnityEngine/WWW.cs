// Stand-in for UnityEngine's WWW (Unity engine, not rebuilt): a download of a file:// URL, read at once; other URLs fail.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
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

        public string text { get; private set; }

        public string error { get; private set; }
    }
}
