/*
 * Wires the home page title bar to the other panels, all reached through the CanvasSpaceOverlay
 * and CanvasShow singletons. Start attaches every handler once. The search box, search, sign-in,
 * personal center, resolution and exit controls each open or swap a panel. A search opens
 * panelKanTu2 at page 1 and leaves the loading to its Init. Exit runs GameManager.Quit only after
 * the user confirms in panelSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using LitJson;

/// <summary>
/// 首页标题面板
/// </summary>
public class PanelMainTitle : ShowHideObject
{
    /// <summary>
    /// 顶部工司信息
    /// </summary>
    public Text textGongSiXinXi;
    /// <summary>
    /// 电话：
    /// </summary>
    public Text textFuWuReXian;
    /// <summary>
    /// 搜索框
    /// </summary>
    public InputField inputSouSuo;
    /// <summary>
    /// 搜索按钮
    /// </summary>
    public Button btnSouSuo;
    /// <summary>
    /// 签到
    /// </summary>
    public Button btnQianDao;
    /// <summary>
    /// 是否签到了
    /// </summary>
    public GameObject isQianDao;
    /// <summary>
    /// 点击个人中心
    /// </summary>
    public Button btnGeRenZhongXin;
    /// <summary>
    /// 分辨率
    /// </summary>
    public Button btnFenBianLv;
    /// <summary>
    /// 退出
    /// </summary>
    public Button btnExit;

    /// <summary>
    /// 开始函数
    /// </summary>
    public void Start()
    {
        #region 搜索框

        // Focusing the search box (the Select event), not typing in it, is what brings up
        // panelDaJiaDouZaiSou.
        inputSouSuo.AddTriggersListener(EventTriggerType.Select, (BaseEventData b) =>
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelDaJiaDouZaiSou.Show();
        });

        btnSouSuo.onClick.AddListener(OnSouSuo);

        #endregion

        btnQianDao.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelQianDao.Show);
        btnGeRenZhongXin.onClick.AddListener(OnClickBtnGeRenZhongXin);
        btnFenBianLv.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelFenBianLv.Show);
        btnExit.onClick.AddListener(OnClickBtnExit);
    }

    /// <summary>
    /// 点击退出
    /// </summary>
    public void OnClickBtnExit()
    {
        // Quit is passed as the confirm callback and null as the cancel callback, so the app quits
        // only on 退出.
        ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("亲，是否要退出？", ASingletonObject<GameManager>.Instance.Quit, null, "退出", "不退出", false);
    }

    /// <summary>
    /// 点击个人中心
    /// </summary>
    public void OnClickBtnGeRenZhongXin()
    {
        // Copies this button's label into the personal center title so both read the same.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.panelGeRenZhongXin.panelGeRenZhongXinTitle.text 
            = btnGeRenZhongXin.GetComponentInChildren<Text>().text;
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.Show() ;
    }

    /// <summary>
    /// 获取输入的公司电话
    /// </summary>
    /// <returns></returns>
    public string GetInputGongSiDianHua()
    {
        if (!string.IsNullOrEmpty(textFuWuReXian.text))
        {
            // Returns the piece after the first full-width colon, e.g. "电话：12345" gives "12345";
            // an empty label gives string.Empty.
            return textFuWuReXian.text.Split('：')[1];
        }
        return string.Empty;
    }

    /// <summary>
    /// 搜索
    /// </summary>
    public void OnSouSuo()
    {
        if(!string.IsNullOrEmpty(inputSouSuo.text))
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelDaJiaDouZaiSou.Hide();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Show();
            // AskPage is reset before Init so a new search always starts from page 1; an empty
            // search box does nothing at all.
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.pageManager.AskPage = 1;
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init();
        }
    }

}
