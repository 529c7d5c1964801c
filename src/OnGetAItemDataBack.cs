/// <summary>
/// Reply wrapper with code, msg and data. data is a struct, so it is never null; absent keys leave
/// default values.
/// </summary>
public struct OnGetAItemDataBack
{
    public int code;
    public string msg;
    public OnGetAItemData data;
}
