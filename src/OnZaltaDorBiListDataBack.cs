/// <summary>
/// Response envelope pairing a status code and message with one OnZaltaDorBiListData payload.
/// </summary>
public struct OnZaltaDorBiListDataBack
{
    public int code;
    public string msg;
    public OnZaltaDorBiListData data;
}
