// Stands in for Unity's engine: WWW, fetching an address for real (HttpClient, or the file of a file:// address).
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    /// <summary>The fetch runs when the object is made, so it is done (well or not) at once.</summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] body;
        Texture2D _texture;

        public bool isDone => true;
        public string error { get; }
        public string text => body == null ? "" : System.Text.Encoding.UTF8.GetString(body);
        public override bool keepWaiting => !isDone;

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) body = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    using HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
                    if (response.IsSuccessStatusCode) body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.Message; }
        }

        /// <summary>A texture of the PNG's or JPEG's size, else an 8 x 8 placeholder.</summary>
        public Texture2D texture => _texture ??= ImageSize(body, out int w, out int h) ? new Texture2D(w, h) : new Texture2D(8, 8);

        static bool ImageSize(byte[] b, out int width, out int height)
        {
            width = height = 0;
            if (b == null || b.Length < 24) return false;
            if (b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
                return true;
            }
            if (b[0] != 0xFF || b[1] != 0xD8) return false;
            // JPEG: walk the segments to a start-of-frame marker, which holds height then width.
            for (int i = 2; i + 8 < b.Length;)
            {
                if (b[i] != 0xFF) return false;
                int marker = b[i + 1], length = b[i + 2] << 8 | b[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = b[i + 5] << 8 | b[i + 6];
                    width = b[i + 7] << 8 | b[i + 8];
                    return true;
                }
                i += 2 + length;
            }
            return false;
        }
    }
}
