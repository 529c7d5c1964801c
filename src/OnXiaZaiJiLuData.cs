/// <summary>
/// Record with product id and uid, load URL and password, logo, format and quantity; create_time
/// and user_id are strings, while createtime and expiretime are long.
/// </summary>
public struct OnXiaZaiJiLuData
{
    public string create_time;
    public string name;
    public int product_id;
    public string load_url;
    public string load_pwd;
    public int id;
    public string product_uid;
    public string logo;
    public string format;
    public string user_id;
    public int quantity;
    public long createtime;
    public long expiretime;
}
