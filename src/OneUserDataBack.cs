/// <summary>
/// Response envelope pairing a status code and message with one OneUserData profile.
/// </summary>
public struct OneUserDataBack
{
    public int code;
    public string msg;

    public OneUserData data;
}
