/*
 * Serializable list entry with content, title, image and category, type as both an int and a
 * type_name string, and times as int createtime and updatetime plus a create_time string.
 */
using System;
using UnityEngine;

[Serializable]
public struct OnXiaoXiLieBiaoData{
    public int id;
    public string content;
    public int type;
    public int createtime;
    public string image;
    public int updatetime;
    public string gan_sha;
    public string title;
    public string type_name;
    public string create_time;
    public string category;
}
