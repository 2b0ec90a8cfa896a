// Stand-in for the game engine's web access: a WWW is a real HTTP GET, done before the
// constructor returns. The setting UNITY_WWW_BASE (e.g. http://127.0.0.1:5080) replaces the
// scheme and host of every URL; without it the URL is used as written. Downloaded bundles are
// cached under UNITY_HOME by URL and version.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        byte[] bytes = new byte[0];

        public string error { get; private set; }
        public bool isDone { get; private set; }
        public float progress => isDone && error == null ? 1 : 0;
        public string text => Encoding.UTF8.GetString(bytes);
        public AssetBundle assetBundle => error == null ? new AssetBundle(bytes) : null;

        public WWW(string url)
        {
            try
            {
                string wwwBase = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
                if (!string.IsNullOrEmpty(wwwBase)) url = wwwBase.TrimEnd('/') + new Uri(url).PathAndQuery;
                using HttpResponseMessage response = http.GetAsync(url).GetAwaiter().GetResult();
                if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                else error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
            isDone = true;
        }

        WWW(byte[] cached)
        {
            bytes = cached;
            isDone = true;
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            string file = Path.Combine(Caching.Folder, Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url + "#" + version))));
            if (File.Exists(file)) return new WWW(File.ReadAllBytes(file));
            var www = new WWW(url);
            if (www.error == null)
            {
                Directory.CreateDirectory(Caching.Folder);
                File.WriteAllBytes(file, www.bytes);
            }
            return www;
        }
    }

    // A bundle holds one named object for each line of its file.
    public class AssetBundle
    {
        readonly byte[] bytes;
        internal AssetBundle(byte[] bytes) { this.bytes = bytes; }

        public Object[] LoadAll() => Encoding.UTF8.GetString(bytes).Split('\n')
            .Where(l => l.Trim() != "").Select(l => new Object { name = l.Trim() }).ToArray();
    }

    public static class Caching
    {
        internal static string Folder => Path.Combine(Engine.Home, "cache");

        public static bool CleanCache()
        {
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
            return true;
        }
    }
}
