/// <summary>
/// Response envelope holding a status code, a message, one OnGetAItemData record, a zzd string and
/// an array of OneAppItem entries.
/// </summary>
public struct OnGetAItemDataBack
{
    public int code;
    public string msg;
    public OnGetAItemData data;
    public string zzd;
    public OneAppItem[] appitems;
}

/// <summary> 热更新包：包名与各平台的版本号 </summary>
public struct OneAppItem
{
    public string apptype;
    public string appandroidhot;
    public string appisohot;
}
