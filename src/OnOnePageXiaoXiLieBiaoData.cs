/*
 * Paged result with two counts, the page as a string, and a list of OnXiaoXiLieBiaoData entries.
 */
using System.Collections.Generic;

public struct OnOnePageXiaoXiLieBiaoData
{
    public int allNum;
    public int num;
    public string page;
    public List<OnXiaoXiLieBiaoData> list;
}
