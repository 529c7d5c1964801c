/// <summary>
/// Entry with id, user id, name and an integer count.
/// </summary>
public struct OneShouCangItemData
{
    public int id;
    public int user_id;
    public string name;
    public int num;
}
