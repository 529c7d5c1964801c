/*
 * A contact panel that also shows a member rank. At start it fetches a text item and replaces its
 * [$$$] placeholder with GetMing's number, and it formats the phone number with a label.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PanelLianXiOpenVIP : PanelLianXiKeFu
{
    public const string playerPrefsTextMingKey = "playerPrefsTextMingKey";
    public Text textMing;
    public override void Start()
    {
        base.Start();
        StartCoroutine(NetProbably.Instance.GetAItem("您将成为汇美第名超级VIP用户", (OnGetAItemDataBack ogadb) =>
         {
             textMing.text = ogadb.data.title.Replace("[$$$]", GetMing().ToString());
         }));
    }
    /// <summary>
    /// The first call picks 10000 to 11999. Each later call adds 2 to 19 to the stored value and
    /// saves it, so a stored 10500 becomes 10502 to 10519.
    /// </summary>
    public int GetMing()
    {
        int ming;
        if (PlayerPrefs.HasKey(playerPrefsTextMingKey))
        {
            ming = PlayerPrefs.GetInt(playerPrefsTextMingKey) + UnityEngine.Random.Range(2, 20);
        }
        else
        {
            ming = UnityEngine.Random.Range(10000, 12000);
        }
        PlayerPrefs.SetInt(playerPrefsTextMingKey, ming);
        return ming;
    }

    public override void SetTextPhone(string v)
    {
        if (!string.IsNullOrEmpty(v))
        {
            // Keeps only the last 11 characters, so a 13-character value loses its first two.
            textPhone.text = "客服电话：" + (v.Length > 11 ? v.Substring(v.Length - 11) : v);
        }

    }
}
