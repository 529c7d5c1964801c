/// <summary>
/// Record with a vip status string, nested counters, name, two price strings, load URL and
/// password, and an integer pay status.
/// </summary>
public struct OneChanPinZhiFuData
{
    public string vip_status;
    public OneChanPinZhiFuDataVipDownNum vip;
    public string name;
    public string price;
    public string load_price;
    public string load_url;
    public string load_pwd;
    public int pay_status;

}
