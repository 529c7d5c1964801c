/// <summary>
/// Response envelope pairing a status code and message with one OneChanPinZhiFuData record.
/// </summary>
public struct OneChanPinZhiFuDataBack
{
    public int code;
    public string msg;
    public OneChanPinZhiFuData data;
}
