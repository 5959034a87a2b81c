// Stand-in for Unity's UnityEngine (WWW downloads): file:// URLs read the file, http(s):// URLs
// are fetched with HttpClient, in the background; the result lands on the main thread in a later
// frame (Host.BeginWork/EndWork), when isDone turns true.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        byte[] data = new byte[0];
        Texture2D tex;

        public WWW(string url)
        {
            this.url = url;
            int generation = Host.BeginWork();
            Task.Run(async () =>
            {
                byte[] got = null;
                string err = null;
                try
                {
                    if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                        got = File.ReadAllBytes(url.Substring("file://".Length));
                    else
                        using (HttpResponseMessage answer = await http.GetAsync(url))
                        {
                            got = await answer.Content.ReadAsByteArrayAsync();
                            if (!answer.IsSuccessStatusCode)
                                err = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                        }
                }
                catch (Exception e)
                {
                    err = e.Message;
                }
                Host.EndWork(generation, () =>
                {
                    data = got ?? new byte[0];
                    error = err;
                    isDone = true;
                });
            });
        }

        public string url { get; }
        public bool isDone { get; private set; }

        /// <summary>Null when the load went fine.</summary>
        public string error { get; private set; }

        /// <summary>The bytes as UTF-8, without a byte order mark.</summary>
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        /// <summary>A Texture2D named after the url (nothing is decoded); null until done, or on an error.</summary>
        public Texture2D texture => !isDone || error != null ? null : tex ??= new Texture2D(0, 0) { name = url };

        /// <summary>Lets go of what was loaded.</summary>
        public void Dispose()
        {
            data = new byte[0];
            tex = null;
        }
    }
}
