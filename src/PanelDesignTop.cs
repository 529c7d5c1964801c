/*
 * Wires hover tooltips for the design screen's top toolbar and the few click actions it handles
 * itself. Start attaches a PointerEnter/PointerExit pair to each button; for most of them,
 * entering calls SetAsLastSibling, closes the XuanRan drop-down and shows the button's child named
 * Tip, and leaving hides that Tip. btnXuanRan's child Menu is the only shared state: its click
 * toggles the menu and most other hovers close it. btnYiJianBuZhi differs, driving a PlayGif
 * instead of a Tip and opening a panel through the CanvasDesign singleton.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelDesignTop : APanelUniversalOnEnable {

    /// <summary>
    /// Each button except btnYiJianBuZhi must have a direct child named Tip, or its hover handler
    /// throws because Transform.Find returns null.
    /// </summary>
    public Button btnXinJian;
    public Button btnDaKai;
    public Button btnBaoCun;
    public Button btnDaoChu;
    public Button btnTiHuan;
    public Button btnCheHui;
    public Button btnQuanXuan;
    public Button btnJieTu;
    public Button btnQingKong;
    public Button btnChangJingLiangDu;
    public Button btnDengGuangSheZhi;
    public Button btnFenWeiSheZhi;
    public Button btnQiFenTiYan;
    public Button btnWenZi;
    /// <summary>
    /// btnXuanRan also needs a direct child named Menu; CloseXuanRanMenu looks it up on every call,
    /// so a missing Menu breaks the hover of almost every other button too.
    /// </summary>
    public Button btnXuanRan;
    public Button btnYiJianBuZhi;
    public Button btnShiTuQieHuan;
    public Button btnSuoDing;
    public Button btnGongChengXinxi;
    public Button btnXiaoXiTongZhi;
    public Button btnQuanPingBianJi;

    /// <summary>
    /// Registration happens once, when Unity first runs Start; the lambdas ignore their event-data
    /// argument b.
    /// </summary>
    public void Start() {

        // Enter order: run the base OnEnable logic, close the drop-down, then show the Tip, so a
        // drop-down left open by btnXuanRan hides as soon as the pointer reaches another button.
        btnXinJian.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();
            btnXinJian.transform.Find("Tip").gameObject.SetActive(true);
        });
        // Exit only hides the Tip; it neither reopens the drop-down nor undoes the base call.
        btnXinJian.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnXinJian.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnDaKai.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();
            btnDaKai.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnDaKai.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnDaKai.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnBaoCun.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();
            btnBaoCun.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnBaoCun.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnBaoCun.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnDaoChu.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();
            btnDaoChu.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnDaoChu.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnDaoChu.transform.Find("Tip").gameObject.SetActive(false);
        });

        #region 设计功能区
        // The design-function group repeats the same enter/exit pair; a new button here needs both
        // listeners and a Tip child.
        btnTiHuan.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();
            btnTiHuan.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnTiHuan.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnTiHuan.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnCheHui.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();
            btnCheHui.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnCheHui.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnCheHui.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnQuanXuan.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();
            btnQuanXuan.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnQuanXuan.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnQuanXuan.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnJieTu.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnJieTu.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnJieTu.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnJieTu.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnQingKong.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnQingKong.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnQingKong.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnQingKong.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnChangJingLiangDu.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnChangJingLiangDu.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnChangJingLiangDu.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnChangJingLiangDu.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnDengGuangSheZhi.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnDengGuangSheZhi.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnDengGuangSheZhi.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnDengGuangSheZhi.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnFenWeiSheZhi.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnFenWeiSheZhi.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnFenWeiSheZhi.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnFenWeiSheZhi.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnQiFenTiYan.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnQiFenTiYan.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnQiFenTiYan.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnQiFenTiYan.transform.Find("Tip").gameObject.SetActive(false);
        });
        #endregion

        #region 设计元素区
        // The element group uses the identical hover pattern.
        btnWenZi.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnWenZi.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnWenZi.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnWenZi.transform.Find("Tip").gameObject.SetActive(false);
        });

        #region 设计元素区 轨迹
        // While its Menu is open the enter handler does nothing, so hovering back onto the button
        // neither shows the Tip nor closes the menu. When the menu is closed, the CloseXuanRanMenu
        // call inside is a no-op.
        btnXuanRan.AddTriggersListener(EventTriggerType.PointerEnter, (b) => {
            if (!btnXuanRan.transform.Find("Menu").gameObject.activeSelf) {
                SetAsLastSibling();
                CloseXuanRanMenu();
                btnXuanRan.transform.Find("Tip").gameObject.SetActive(true);
            }
        });
        // Exit hides the Tip unconditionally, which is a no-op when it was never shown.
        btnXuanRan.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnXuanRan.transform.Find("Tip").gameObject.SetActive(false);
        });
        // Click flips the Menu between open and closed. Example: hover shows the Tip, a click
        // opens the Menu and the Tip stays until exit, then moving onto btnWenZi closes the Menu
        // again.
        btnXuanRan.onClick.AddListener(() => {
            SetAsLastSibling();
            var go = btnXuanRan.transform.Find("Menu").gameObject;
            go.SetActive(!go.activeSelf);
        });
        #endregion

        // View and lock buttons follow the standard hover pattern.
        btnShiTuQieHuan.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnShiTuQieHuan.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnShiTuQieHuan.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnShiTuQieHuan.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnSuoDing.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnSuoDing.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnSuoDing.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnSuoDing.transform.Find("Tip").gameObject.SetActive(false);
        });
        #endregion

        #region  信息区

        // The info group uses the same pattern; only btnXiaoXiTongZhi also gets a click action.
        btnGongChengXinxi.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnGongChengXinxi.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnGongChengXinxi.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnGongChengXinxi.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnXiaoXiTongZhi.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnXiaoXiTongZhi.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnXiaoXiTongZhi.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnXiaoXiTongZhi.transform.Find("Tip").gameObject.SetActive(false);
        });
        // The method group binds to whatever CanvasDesign.Instance is at the moment Start runs, so
        // that singleton must already be set, and a later replacement instance would not receive
        // this click.
        btnXiaoXiTongZhi.onClick.AddListener(CanvasDesign.Instance.IsVipFunction);

        btnQuanPingBianJi.AddTriggersListener(EventTriggerType.PointerEnter, b => {
            SetAsLastSibling();
            CloseXuanRanMenu();

            btnQuanPingBianJi.transform.Find("Tip").gameObject.SetActive(true);
        });
        btnQuanPingBianJi.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnQuanPingBianJi.transform.Find("Tip").gameObject.SetActive(false);
        });
        #endregion

        // btnYiJianBuZhi skips SetAsLastSibling and the menu close; enter enables the PlayGif
        // found among its children, including inactive ones because of the true argument, and exit
        // disables it. With no PlayGif child both handlers throw.
        btnYiJianBuZhi.AddTriggersListener(EventTriggerType.PointerEnter, (b) => {
            btnYiJianBuZhi.GetComponentInChildren<PlayGif>(true).enabled = true;
        });
        btnYiJianBuZhi.AddTriggersListener(EventTriggerType.PointerExit, (b) => {
            btnYiJianBuZhi.GetComponentInChildren<PlayGif>(true).enabled = false;
        });
        // The click goes to OnClickBtnYiJianBuZhi below.
        btnYiJianBuZhi.onClick.AddListener(OnClickBtnYiJianBuZhi);
    }

    /// <summary>
    /// Calls the base class's OnEnable logic directly, so it runs on demand without the object
    /// being disabled and re-enabled; the hover handlers call it before showing their Tip.
    /// </summary>
    public void SetAsLastSibling() {
        base.OnEnable();
    }

    /// <summary>
    /// Forces the drop-down closed, a no-op when it is already closed; most hover handlers call it.
    /// </summary>
    public void CloseXuanRanMenu() {
        btnXuanRan.transform.Find("Menu").gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows panelZhiNengSheJi through the singleton first, then calls the right panel's
    /// OnClickBtnYinCang only if that panel's content is currently active, so an already inactive
    /// content is left alone.
    /// </summary>
    public void OnClickBtnYiJianBuZhi() {
        CanvasDesign.Instance.panelZhiNengSheJi.Show();

        if (CanvasDesign.Instance.panelDesign.panelDesignRight.panelContent.activeSelf) {
            CanvasDesign.Instance.panelDesign.panelDesignRight.OnClickBtnYinCang();
        }
    }
}
