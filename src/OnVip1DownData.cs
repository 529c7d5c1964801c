
/// <summary>
/// Two pairs of a used count and its maximum, the second pair named for a month.
/// </summary>
public struct OnVip1DownData
{
    public int useNum;
    public int vip1_max_load_num;
    public int useMonthNum;
    public int load_max_num_month;
}
