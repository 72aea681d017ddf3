// Stand-in for UnityEngine's WWW: file:// and http(s):// downloads in a background task; yielding it waits until done.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Progress is only ever 0 or 1, never partial, and Dispose does nothing, whereas Unity's WWW
    /// aborts the download.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        volatile bool done;
        byte[] data;
        string err;

        public readonly string url;

        public WWW(string url)
        {
            this.url = url;
            task = Task.Run(Fetch);
        }

        async Task Fetch()
        {
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = url.Substring("file://".Length);
                    if (File.Exists(path)) data = await File.ReadAllBytesAsync(path);
                    else err = "Couldn't open file " + path;
                }
                else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (var response = await client.GetAsync(url))
                    {
                        data = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                else err = "<url> malformed";
            }
            catch (Exception e) { err = e.InnerException != null ? e.InnerException.Message : e.Message; }
            done = true;
        }

        // Used by the coroutine scheduler once per request, so a local request is normally done by the next frame.
        internal void WaitBriefly() { task.Wait(TimeSpan.FromSeconds(2)); }

        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { task.Wait(); return data ?? new byte[0]; } }
        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public void Dispose() { }
    }
}
