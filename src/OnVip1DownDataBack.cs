
/// <summary>
/// Response envelope pairing a status code and message with one OnVip1DownData record.
/// </summary>
public struct OnVip1DownDataBack
{
    public int code;
    public string msg;
    public OnVip1DownData data;
}
