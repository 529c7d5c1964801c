using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// 欢迎界面
/// </summary>
public class PanelWelcome : PanelLianXiKeFuMobile
{
    public const string PlayerPrefsKey = "PanelWelcome";
    public DisplayUGUI bG;

    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("欢迎您注册汇美婚礼软件", (ogadb) => 
        {
            StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(bG, ogadb.data.url));
        }));
    }

    //设置微信文本
    public override void SetTextPhone(string v)
    {
        if(!string.IsNullOrEmpty(v))
            textPhone.text = "微信号：" + (v.Length > 11 ? v.Substring(v.Length - 11) : v);
    }

    public override void Hide()
    {
        base.Hide();
        PlayerPrefs.SetString(PlayerPrefsKey, PlayerPrefsKey);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        bG._defaultTexture = null;
    }
}
