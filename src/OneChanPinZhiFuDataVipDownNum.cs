/// <summary>
/// Counters nested in OneChanPinZhiFuData: load counts, and use counts paired with day and month
/// maximums.
/// </summary>
public struct OneChanPinZhiFuDataVipDownNum
{
    public int loadNum;
    public int userLoadNum;
    public int useNum;
    public int useDayNum;
    public int load_max_num_day;
    public int useMonthNum;
    public int load_max_num_month;
}
