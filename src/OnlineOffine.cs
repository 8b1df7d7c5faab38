/*
 * The server switch the native side sends (UnityOnline_Offine): variable "0" selects the server at url.
 */
using System;

[Serializable]
public class OnlineOffine
{
    public string variable;
    public string url;
}
