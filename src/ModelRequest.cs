/*
 * The app's requests to its server (ConstantValue.Https_Test), run as coroutines; answers are JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// One shared instance. Each method only returns an IEnumerator, and no request goes out until it
/// is run with StartCoroutine or yielded inside another coroutine.
/// </summary>
public class ModelRequest
{
    public static readonly ModelRequest Inst = new ModelRequest();

    /// <summary>
    /// The path is appended to ConstantValue.Https_Test as it stands when the coroutine first runs;
    /// on a network error the path is logged and done is never called.
    /// </summary>
    private IEnumerator Get<T>(string path, Action<ResponseData<T>> done)
    {
        UnityWebRequest request = UnityWebRequest.Get(ConstantValue.Https_Test + path);
        yield return request.SendWebRequest();

        if (!string.IsNullOrEmpty(request.error))
        {
            Debug.LogError(path + ": " + request.error);
            yield break;
        }
        done(JsonUtility.FromJson<ResponseData<T>>(request.downloadHandler.text));
    }

    // What a passcode shows; code 1001 is an unknown passcode.
    public IEnumerator GetRequestData(Action<ModelProperty, int> callback, string location, string password, string userId, string token, string udid)
    {
        // Each value is escaped, so a password holding & arrives as %26 and cannot start a new
        // parameter.
        return Get<ModelProperty>("/GetRequestData?location=" + UnityWebRequest.EscapeURL(location) + "&password=" + UnityWebRequest.EscapeURL(password)
            + "&userId=" + UnityWebRequest.EscapeURL(userId) + "&token=" + UnityWebRequest.EscapeURL(token) + "&udid=" + UnityWebRequest.EscapeURL(udid),
            response => callback(response.data, response.code));
    }

    // The passcodes the user holds.
    public IEnumerator GetBindCupData(Action<List<SecretKey>> callback, string userId)
    {
        return Get<List<SecretKey>>("/GetBindCupData?userId=" + UnityWebRequest.EscapeURL(userId), response => callback(response.data));
    }

    public IEnumerator GetSingaporeData(Action<VideoProperty> callback)
    {
        return Get<VideoProperty>("/GetSingaporeData", response => callback(response.data));
    }

    public IEnumerator GetModelListData(Action<ModelProperty[]> callback, string type)
    {
        return Get<ModelProperty[]>("/GetModelListData?type=" + UnityWebRequest.EscapeURL(type), response => callback(response.data));
    }

    // A wish as "line1+line2+line3".
    public IEnumerator GetNewYearWishes(Action<string> callback, string type)
    {
        // data is the wish as one string, left for the caller to split.
        return Get<string>("/GetNewYearWishes?type=" + UnityWebRequest.EscapeURL(type), response => callback(response.data));
    }
}
