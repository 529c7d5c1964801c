/*
 * Serializable struct pairing an int code and string msg with LoginTimesData.
 */
using System;

[Serializable]
public struct LoginTimesBackData
{
    public int code;
    public string msg;
    public LoginTimesData data;
}
