/// <summary>
/// Response envelope pairing a status code and message with one OnGongSiXinXiData record.
/// </summary>
public struct OnGongSiXinXiDataBack
{
    public int code;
    public string msg;
    public OnGongSiXinXiData data;
}
