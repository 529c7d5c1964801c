/// <summary>
/// Envelope with code, message, a time string and a OneQianDaoXinXiData payload.
/// </summary>
public struct OneQianDaoXinXiDataBack{
    public int code;
    public string msg;
    public string time;
    public OneQianDaoXinXiData data;
}
