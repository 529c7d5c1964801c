/// <summary>
/// Response envelope whose payload is one paged OnOnePageXiaoXiLieBiaoData rather than a bare list.
/// </summary>
public struct OnXiaoXiLieBiaoDataBack
{
    public int code;
    public string msg;
    public OnOnePageXiaoXiLieBiaoData data;
}
