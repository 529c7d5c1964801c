/// <summary>
/// Record with id, channel, image, name, phone, integer creation time and admin id.
/// </summary>
public struct OnGetQuDaoErWeiMaData
{
    public int id;
    public string channel;
    public string image;
    public string name;
    public string phone;
    public int createtime;
    public int admin_id;
}
