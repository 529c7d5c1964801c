/// <summary>
/// Record with company name, URL and phone, plus two code and text string pairs.
/// </summary>
public struct OnGongSiXinXiData
{
    public int id;
    public string company_name;
    public string company_url;
    public string company_phone;
    public string weixin_code;
    public string weixin_text;
    public string kefu_code;
    public string kefu_text;
}
