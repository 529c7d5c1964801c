/// <summary>
/// Entry with a sign time string and two integer rewards.
/// </summary>
public struct OneQianDaoXinXiDataData{
    public string sign_time;
    public int sign_reward;
    public int sign_extra_reward;
}
