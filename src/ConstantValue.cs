/*
 * The app's shared values: the user the native side logged in, the server, the web page state and the
 * cache folders under the data folder.
 */
using UnityEngine;

public class ConstantValue
{
    public static string UserIdValue = string.Empty;
    public static string UserUdid = string.Empty;
    public static string TokenVaule = string.Empty;
    public static string UserCity = string.Empty;
    public static string location = string.Empty;

    // True runs without the native activity, under a fixed user.
    public static bool simulate = false;

    public static bool ONLINE_OFFLINE = true;
    public static string Https_Test = "http://localhost:5080";

    public static bool isLoadingWeb = false;
    public static string LoadingSceneName = string.Empty;

    public static string ModelFileLocalPath { get { return Application.persistentDataPath + "/Model/"; } }
    public static string VideoFileLocalPath { get { return Application.persistentDataPath + "/Video/"; } }
    public static string TextFileLocalPath { get { return Application.persistentDataPath + "/Text/"; } }
    public static string MusicFileLocalPath { get { return Application.persistentDataPath + "/Music/"; } }
    public static string SingaporeFileLocalPath { get { return Application.persistentDataPath + "/Singapore/"; } }

    public static string VersionTxt { get { return Application.persistentDataPath + "/version.txt"; } }
    public static string Version = "1.0.0";
}
