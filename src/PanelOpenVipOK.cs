/*
 * Shows the VIP-activated confirmation and refreshes user data each time the panel is enabled.
 * OnEnable fetches the success text, then the user's record. It appends the expiry time, saves the
 * record to UserInfo and updates the sign-in marker on the main title. OnDisable clears the text
 * so old content is not shown before the next fetch returns.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// PanelOpenVipOK  开通成功  插上了VIP服务套餐
/// </summary>
public class PanelOpenVipOK : APanelUniversal
{
    public Text content;

    /// <summary>
    /// btnKaiTong
    /// </summary>
    public Button btnKaiTong;
    /// <summary>
    /// textBiaoTi
    /// </summary>
    public Text textBiaoTi;

    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine
            (
            ASingletonObject<NetProbably>.Instance.GetAItem
            (
                "开通创意设计图库VIP成功",
                (OnGetAItemDataBack o) =>
                {
                    // Dashes in the fetched title become line breaks, e.g. "A-B" shows as two
                    // lines.
                    string inputStr = o.data.title.Replace('-', '\n');
                    content.text = inputStr;

                    StartCoroutine(ASingletonObject<NetProbably>.Instance.GeRenXinXi(ASingletonObject<UserInfo>.Instance.accessToken,
                        ASingletonObject<UserInfo>.Instance.userId,
                        (OneUserDataBack oudb) =>
                        {
                            content.text = string.Format("{0} {1}", inputStr, oudb.data.expire_time);
                            ASingletonObject<UserInfo>.Instance.SetUserInfo(oudb);
                            // The sign-in marker is active only while is_sign is 0.
                            ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.isQianDao.SetActive(oudb.data.is_sign == 0);
                        }));
                }
            ));

        // If the personal center is open, its OnDisable then GetGeRenXinXi run so its data is
        // fetched again.
        if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.gameObject.activeSelf)
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.OnDisable();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.GetGeRenXinXi();
        }
    }

    public override void Start()
    {
        base.Start();
        // Built once in Start from the current board name; later changes to hunLiSheJiName are not
        // picked up here.
        textBiaoTi.text = "会员已成功开通《" + ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.hunLiSheJiName.text + "》板块下载权限，\n您可享有以下权益:";
        btnKaiTong.onClick.AddListener(ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.Show);
    }

    /// <summary>
    /// 禁用时 重置状态
    /// </summary>
    public void OnDisable()
    {
        content.text = string.Empty;
    }
}
