/*
 * Serializable record with the same fields and types as OnVipTypeData: id, money string, time,
 * creation time, type, name, two content strings and five load counts.
 */
using System;
using UnityEngine;

[Serializable]
public struct OneUserDataUserTimeAll
{
    public int id;
    public string money;
    public int time;
    public int loadNum;
    public int createtime;
    public string type;
    public string name;
    public string content_1;
    public string content_2;
    public int loadNum_1;
    public int loadNum_2;
    public int loadNum_3;
    public int loadNum_4;
}
