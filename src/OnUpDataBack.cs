/// <summary>
/// Response envelope pairing a status code and message with one OnUpData record.
/// </summary>
public struct OnUpDataBack
{
    public int code;
    public string msg;
    public OnUpData data;
}
