/// <summary>
/// Record with a QR code URL, score, amount and order number, plus appid, partnerid, prepayid,
/// package, noncestr, timestamp, sign and data strings.
/// </summary>
public struct OneFaQiZiFuData
{
    public string qrcodeUrl;
    public int score;
    public string total_amount;
    public string order_sn;
    public string appid;
    public string partnerid;
    public string prepayid;
    public string package;
    public string noncestr;
    public string timestamp;
    public string sign;
    public string data;
}
