/*
 * The version file kept beside the caches.
 */
using System;

[Serializable]
public class Version
{
    public string version;
}
