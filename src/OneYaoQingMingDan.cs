/*
 * Serializable list entry with user name, mobile, company and company mobile, status and lock
 * strings, cdKey, channel, integer consume, join time and lock text.
 */
using System;

[Serializable]
public struct OneYaoQingMingDan{
    public string username;
    public string mobile;
    public string user_company;
    public string user_company_mobile;
    public string status;
    public string is_lock;
    public string cdKey;
    public string channel;
    public int consume;
    public string jointime;
    public string lock_text;
}
