using UnityEngine;

/// <summary>
/// PanelMobileXieTong
/// </summary>
public class PanelMobileXieTong : PanelLianXiKeFu
{
    /// <summary>
    /// 设置电话  还是客服微信？
    /// </summary>
    public override void SetTextPhone(string v)
    {
        if (!string.IsNullOrEmpty(v))
        {
            // Keeps only the last 11 characters, so a number given with a prefix, such as "+86"
            // plus 11 digits, shows just the 11 trailing digits. Shorter values are shown as
            // given.
            textPhone.text = v.Length > 11 ? v.Substring(v.Length - 11) : v;
        }
    }
}
