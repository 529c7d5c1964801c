/*
 * Fills the contact panel on each enable by requesting company info with the user's access token.
 * The callback copies the name, phone, URL and two captions into their texts, then downloads the
 * weixin_code and kefu_code images into erWeiMa1 and erWeiMa2.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class PanelFuWu : APanelUniversalOnEnable
{
    public Text textName;
    public RenderHeads.Media.AVProVideo.DisplayUGUI erWeiMa1;
    public Text textErWeiMa1;
    public RenderHeads.Media.AVProVideo.DisplayUGUI erWeiMa2;
    public Text textErWeiMa2;
    public Text textPhone;
    public Text textUrl;
    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetGongSiXinXi(ASingletonObject<UserInfo>.Instance.accessToken, (ogsxxdb) =>
        {
            textName.text = ogsxxdb.data.company_name;
            textPhone.text = ogsxxdb.data.company_phone;
            textUrl.text = ogsxxdb.data.company_url;
            textErWeiMa1.text = ogsxxdb.data.weixin_text;
            textErWeiMa2.text = ogsxxdb.data.kefu_text;
            StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(erWeiMa1, ogsxxdb.data.weixin_code));
            StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(erWeiMa2, ogsxxdb.data.kefu_code));
        }));
    }
}
