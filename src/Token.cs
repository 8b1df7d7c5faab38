/*
 * The log-in the native side hands over (SendTokenToUnity): user, token, device and location.
 */
using System;

[Serializable]
public class Token
{
    public string token;
    public string userId;
    public string latitude;
    public string longitude;
    public string city;
    public string udid;
}
