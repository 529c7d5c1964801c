/*
 * Serializable struct with two login counters, their two limits, and four page-number strings.
 */
using System;

[Serializable]
public struct LoginTimesData
{
    public int userLoginNum;
    public int loginnumPhone;
    public int userLoginNumLimit;
    public int userLoginPhoneNumLimit;
    public string userPageNum_1;
    public string userPageNum_2;
    public string userPageNum_3;
    public string userPageNum_4;
}
