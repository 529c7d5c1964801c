using System.Collections.Generic;

/// <summary>
/// Response envelope whose payload is a List of OnXiaoFeiJiLuData records.
/// </summary>
public struct OnXiaoFeiJiLuDataBack
{
    public int code;
    public string msg;
    public List<OnXiaoFeiJiLuData> data;
}
