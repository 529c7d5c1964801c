/*
 * Serializable file entry with id, name, URL, md5 string, folder, a second load URL, an isNewUp
 * flag and a key.
 */
using System;
using UnityEngine;

[Serializable]
public struct OneSyncFileData
{
    public int id;
    public string name;
    public string url;
    public string md5;
    public string folder;
    public string url_load;
    public bool isNewUp;
    public string key;
}
