/*
 * Stand-in for the Unity engine's web requests (UnityEngine.Networking) and asset bundles. A request does real
 * HTTP through HttpClient (file:// reads the disk) on a worker; the frame loop sees it done when the transfer is.
 * The stand-in's bundle file is JSON describing one prefab:
 * {"name":"Train","components":["Animation","AudioSource","BoxCollider"],"children":[{"name":"Snow","components":["ParticleSystem"]}]}
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        private static readonly HttpClient client = new HttpClient();
        private static int pendingCount;
        private volatile bool done;

        // Stand-in only: how many requests are still transferring (the host waits for none).
        public static int pending { get { return pendingCount; } }

        public string url { get; private set; }
        public string error { get; private set; }
        public float downloadProgress { get; private set; }
        public bool isDone { get { return done; } }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? string.Empty); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Interlocked.Increment(ref pendingCount);
            Task.Run(Transfer);
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        private async Task Transfer()
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    downloadHandler.data = File.ReadAllBytes(new Uri(url).LocalPath);
                }
                else
                {
                    using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                    {
                        if (!response.IsSuccessStatusCode) throw new IOException("HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase);
                        long length = response.Content.Headers.ContentLength ?? 0;
                        MemoryStream body = new MemoryStream();
                        Stream stream = await response.Content.ReadAsStreamAsync();
                        byte[] buffer = new byte[4096];
                        int read;
                        while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            body.Write(buffer, 0, read);
                            if (length > 0) downloadProgress = (float)body.Length / length;
                        }
                        downloadHandler.data = body.ToArray();
                    }
                }
                downloadProgress = 1;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            done = true;
            Interlocked.Decrement(ref pendingCount);
        }

    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest webRequest;
        public override bool isDone { get { return webRequest.isDone; } }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
    }

    public enum AudioType { MPEG }

    public static class UnityWebRequestMultimedia
    {
        /// <summary>
        /// The audioType argument is ignored here, while Unity uses it to pick how the downloaded
        /// clip is decoded.
        /// </summary>
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) { return UnityWebRequest.Get(uri); }
    }

    // The clip is named after its file; its sound is not decoded.
    public static class DownloadHandlerAudioClip
    {
        public static AudioClip GetContent(UnityWebRequest www)
        {
            return www.error == null ? new AudioClip { name = Path.GetFileNameWithoutExtension(new Uri(www.url).LocalPath) } : null;
        }
    }
}

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private GameObject prefab;

        public static AssetBundle LoadFromFile(string path)
        {
            try
            {
                using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    return new AssetBundle { name = Path.GetFileName(path), prefab = Build(json.RootElement) };
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Failed to load AssetBundle " + path + ": " + e.Message);
                return null;
            }
        }

        private static GameObject Build(JsonElement node)
        {
            GameObject go = new GameObject(node.GetProperty("name").GetString(), true);
            if (node.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement component in components.EnumerateArray())
                {
                    go.AddComponent(typeof(Object).Assembly.GetType("UnityEngine." + component.GetString(), true));
                }
            }
            if (node.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray()) Build(child).transform.Adopt(go.transform);
            }
            return go;
        }

        /// <summary>
        /// Gives back only the bundle's one prefab, cast to T whatever T is, so a T that a
        /// GameObject cannot be cast to throws here, while Unity returns every asset of type T in
        /// the bundle.
        /// </summary>
        public T[] LoadAllAssets<T>() where T : Object { return new[] { (T)(Object)prefab }; }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, where Unload frees the bundle and, given true,
        /// also destroys the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
