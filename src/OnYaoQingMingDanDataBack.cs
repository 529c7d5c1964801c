/*
 * Serializable response envelope wrapping one OnYaoQingMingDanData payload.
 */
using System;

[Serializable]
public struct OnYaoQingMingDanDataBack{
    public int code;
    public string msg;
    public OnYaoQingMingDanData data;
}
