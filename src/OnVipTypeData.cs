/// <summary>
/// Record with id, money as a string, integer time, five load counts, creation time, type, name and
/// two content strings; it has the same fields and types as OneUserDataUserTimeAll.
/// </summary>
public struct OnVipTypeData
{
    public int id;
    public string money;
    public int time;
    public int loadNum;
    public int createtime;
    public string type;
    public string name;
    public string content_1;
    public string content_2;
    public int loadNum_1;
    public int loadNum_2;
    public int loadNum_3;
    public int loadNum_4;
}
