/*
 * The Singapore cup's videos, by URL.
 */
using System;

[Serializable]
public class VideoProperty
{
    public string[] videoAList;
}
