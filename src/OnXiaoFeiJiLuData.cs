/// <summary>
/// Order-style record with out_trade_no and trade_no, method, notify time, amount as a string,
/// integer status, create and update times, remark, openid, order_sn, linked product and usertime
/// ids, and a name.
/// </summary>
public struct OnXiaoFeiJiLuData
{
    public int id;
    public int user_id;
    public string out_trade_no;
    public string trade_no;
    public string method;
    public string notify_time;
    public string total_amount;
    public int status;
    public string create_time;
    public string update_time;
    public string remark;
    public string openid;
    public string order_sn;
    public int prodect_id;
    public int usertime_id  ;
    public string name;
}
