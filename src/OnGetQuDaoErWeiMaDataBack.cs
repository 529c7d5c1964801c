/// <summary>
/// Response envelope pairing a status code and message with one OnGetQuDaoErWeiMaData record.
/// </summary>
public struct OnGetQuDaoErWeiMaDataBack
{
    public int code;
    public string msg;
    public OnGetQuDaoErWeiMaData data;
}
