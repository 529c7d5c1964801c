/*
 * Update record with version and remark strings and separate URLs for default, mac and win32
 * downloads.
 */
using UnityEngine;

public struct OnUpData
{
    public int id;
    public string version;
    public string remark;
    public string url;
    public string url_mac;
    public string channel;
    public string image;
    public string url_win32;
}
