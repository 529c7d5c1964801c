using System.Collections.Generic;

/// <summary>
/// Response envelope whose payload is a List of OnGetYouHuiQuanListData, null in a default
/// instance.
/// </summary>
public struct OnGetYouHuiQuanListDataBack
{
    public int code;
    public string msg;
    public List<OnGetYouHuiQuanListData> data;
}
