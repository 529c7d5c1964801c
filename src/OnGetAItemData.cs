/// <summary>
/// Record with id, URL, title, name, picture URL and an integer creation time.
/// </summary>
public struct OnGetAItemData
{
    public int id;
    public string url;
    public string title;
    public string name;
    public int createtime;
    public string PictureUrl;
}
