/*
 * Downloads a model's bundle and music into the caches (a file already there is not downloaded again),
 * loads the prefab with its music as the AudioSource clip, and hands it on.
 */
using System;
using System.Collections;
using System.IO;
using FairyGUI;
using UnityEngine;
using UnityEngine.Networking;

public class DownLoadBundleHelper : MonoBehaviour
{
    private static DownLoadBundleHelper inst;

    /// <summary>
    /// Made on first use on its own GameObject, since coroutines need a MonoBehaviour; later calls
    /// reuse it while it exists.
    /// </summary>
    public static DownLoadBundleHelper Inst
    {
        get
        {
            if (inst == null)
            {
                inst = new GameObject("DownLoadBundleHelper").AddComponent<DownLoadBundleHelper>();
            }
            return inst;
        }
    }

    // act gets bar and 100 minus the percent done.
    public void LoadBundle(Action<GameObject> callback, string modelPath, string bgmPath, GProgressBar bar, Action<GProgressBar, float> act)
    {
        StartCoroutine(Load(callback, modelPath, bgmPath, bar, act));
    }

    private IEnumerator Load(Action<GameObject> callback, string modelPath, string bgmPath, GProgressBar bar, Action<GProgressBar, float> act)
    {
        // The cache file takes the URL's last path segment, so two URLs ending in the same file
        // name share one file.
        string bundleFile = ConstantValue.ModelFileLocalPath + Path.GetFileName(modelPath);
        yield return DownLoadFile(modelPath, bundleFile, percent =>
        {
            if (bar != null && act != null)
            {
                act(bar, 100 - percent);
            }
        });
        // A failed download leaves no file, and the callback is then never called.
        if (!File.Exists(bundleFile))
        {
            yield break;
        }

        AssetBundle bundle = AssetBundle.LoadFromFile(bundleFile);
        GameObject prefab = bundle.LoadAllAssets<GameObject>()[0];
        // Unload(false) frees the bundle but keeps the first GameObject asset, which is already
        // loaded.
        bundle.Unload(false);

        if (!string.IsNullOrEmpty(bgmPath))
        {
            string bgmFile = ConstantValue.MusicFileLocalPath + Path.GetFileName(bgmPath);
            yield return DownLoadFile(bgmPath, bgmFile, null);

            UnityWebRequest clipRequest = UnityWebRequestMultimedia.GetAudioClip("file://" + bgmFile, AudioType.MPEG);
            yield return clipRequest.SendWebRequest();
            AudioSource source = prefab.GetComponent<AudioSource>();
            if (source != null)
            {
                source.clip = DownloadHandlerAudioClip.GetContent(clipRequest);
            }
        }

        // The callback gets the prefab asset itself, not an instance.
        callback(prefab);
    }

    // Downloads url into file unless it is there, telling progress (0 to 100) while it runs.
    public IEnumerator DownLoadFile(string url, string file, Action<float> progress)
    {
        // A file already in the cache returns at once, with no progress reported at all.
        if (File.Exists(file))
        {
            yield break;
        }

        UnityWebRequest request = UnityWebRequest.Get(url);
        UnityWebRequestAsyncOperation operation = request.SendWebRequest();
        while (!operation.isDone)
        {
            // Progress is reported every frame; e.g. a downloadProgress of 0.25 gives 25.
            if (progress != null) progress(request.downloadProgress * 100);
            yield return null;
        }

        // On error nothing is written, so callers that check File.Exists see the failure.
        if (!string.IsNullOrEmpty(request.error))
        {
            Debug.LogError(url + ": " + request.error);
            yield break;
        }
        if (progress != null) progress(100);
        File.WriteAllBytes(file, request.downloadHandler.data);
    }
}
