/*
 * Result with a message and three integer counters; unlike the envelopes, it has no code field.
 */
using System.Security.Policy;

public struct OneQianDaoBackData
{
   
    public string msg;
    public int max_sign;
    public int month_sign_num;
    public int reward;
}
