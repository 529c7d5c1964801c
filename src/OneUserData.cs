/*
 * Serializable user profile with contact and company strings, score, status and expiry, VIP
 * fields, sign and phone flags, channel, cdKey, and the nested usertime and usertimeAll records.
 */
using System;

[Serializable]
public struct OneUserData
{
    public string mobile;
    public string username;
    public string avatar;
    public int score;
    public string status;
    public string expire_time;

    public string user_company_mobile;
    public string user_company;

    public int usertime_id;


    public int vip;
    /// <summary>
    /// flow_size and flow_size_use are typed object, so a reader must check their runtime type
    /// before treating them as numbers.
    /// </summary>
    public System.Object flow_size;
    public System.Object flow_size_use;
    

    public int is_sign;
    public int is_phone;
    public string vip_two;
    public string channel;
    public string my_cdKey;

    public OneUserDataUserTime usertime;
    public OneUserDataUserTimeAll usertimeAll;
}
