/*
 * Stand-in for the UniWebView plug-in: a web view component that records the page it loads and whether it is
 * shown, and hands a page's uniwebview:// link (given by the host through ReceiveMessage) to OnMessageReceived.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
    public event MessageReceivedDelegate OnMessageReceived;

    public string url { get; private set; }
    public bool shown { get; private set; }

    public void Load(string url) { this.url = url; }

    public bool Show(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        shown = true;
        Console.WriteLine("[webview] show " + url);
        if (completionHandler != null) completionHandler();
        return true;
    }

    public bool Hide(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        if (shown) Console.WriteLine("[webview] hide");
        shown = false;
        if (completionHandler != null) completionHandler();
        return true;
    }

    // Stand-in only: the page opened a uniwebview:// link.
    public void ReceiveMessage(string rawMessage)
    {
        if (OnMessageReceived != null) OnMessageReceived(this, new UniWebViewMessage(rawMessage));
    }
}

public class UniWebViewMessage
{
    public string RawMessage { get; private set; }
    public string Path { get; private set; }
    public Dictionary<string, string> Args { get; private set; }

    // uniwebview://PATH?key=value&key=value
    public UniWebViewMessage(string rawMessage)
    {
        RawMessage = rawMessage;
        string rest = rawMessage.Substring(rawMessage.IndexOf("://") + 3);
        int query = rest.IndexOf('?');
        Path = query < 0 ? rest : rest.Substring(0, query);
        Args = new Dictionary<string, string>();
        if (query < 0) return;
        foreach (string pair in rest.Substring(query + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=', 2);
            Args[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : string.Empty;
        }
    }
}
