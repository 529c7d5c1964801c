/*
 * Adds two buttons to the contact panel. One copies the phone text and then opens WeChat; the
 * other, which may be absent, dials it through a tel URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLianXiKeFuMobile : PanelMobileXieTong
{

    public Button btnAddWechat;
    public Button btnBoDaDianHua;

    public override void Start()
    {
        base.Start();
        btnAddWechat.onClick.AddListener(() => { Tools.CopyAValue(textPhone.text, "复制成功了\n请去微信粘贴", Interaction.Instance.OpenWechat); });
        if (btnBoDaDianHua)
        {
            btnBoDaDianHua.onClick.AddListener(() => { Application.OpenURL(string.Format("tel://{0}", textPhone.text)); });
        }
    }
 

}
