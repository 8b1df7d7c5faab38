/*
 * The one web view, with the page of more experiences on the app's server loaded.
 */
using UnityEngine;

public class WebViewSingle
{
    private static UniWebView inst;

    public static UniWebView Inst
    {
        get
        {
            if (inst == null)
            {
                GameObject webViewGameObject = new GameObject("UniVebView");
                inst = webViewGameObject.AddComponent<UniWebView>();
                inst.Load(ConstantValue.Https_Test + "/Experience");
            }
            return inst;
        }
    }
}
