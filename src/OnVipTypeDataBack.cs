using System.Collections.Generic;

/// <summary>
/// Response envelope whose payload is a List of OnVipTypeData records.
/// </summary>
public struct OnVipTypeDataBack
{
    public int code;
    public string msg;
    public List<OnVipTypeData> data;
}
