/*
 * One model from the server: its bundle and music, the texts of a passcode, its interaction type (click)
 * and where it stands on each target (transform).
 */
using System;

[Serializable]
public class ModelProperty
{
    public string id;
    public string name;
    public string cover;
    public string modelPath;
    public string bgmPath;
    public string text;
    public string content;
    public string scanIsBinding;
    public int click;
    public int serviceProviderId;
    public Pos[] transform;
}
