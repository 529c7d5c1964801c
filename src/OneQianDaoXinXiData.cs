/// <summary>
/// Three integer counters: length, extra_total and lianxu.
/// </summary>
public struct OneQianDaoXinXiData
{
    public int length;
public int extra_total;
public int lianxu;
}
