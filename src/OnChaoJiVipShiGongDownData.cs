/*
 * Serializable record with a URL, a load status and three use counters, one of them typed as
 * object.
 */
using System;

[System.Serializable]
public struct OnChaoJiVipShiGongDownData{
    public string yun_url;
    public int loadStatus;
    public int useNum;
    public object max_num;
    public int last_num;
}
