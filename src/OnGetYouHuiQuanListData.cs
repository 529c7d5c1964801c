/// <summary>
/// List entry with user and use flags, two double amounts, name, image, description, status, sort
/// weight, creation time and type.
/// </summary>
public struct OnGetYouHuiQuanListData
{
    public int user_id;
    public int is_use;
    public int id;
    public string name;
    public double money;
    public double use_money;
    public string image;
    public string description;
    public string status;
    public int weigh;
    public int createtime;
    public int type;

}
