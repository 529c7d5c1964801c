/*
 * Runs a left-hand design panel. Start wires hover tips for a set of buttons and click handlers
 * that forward to panels on singleton canvases. A click on a data button goes through
 * OnOneGetDataButtonClick, which shows a wait panel and asks NetProbably for a product list. Its
 * callback starts InitChanPins, which sizes listMuLu by the column count from GetJiLie, builds one
 * item per product under the scroll content, then scrolls to the top and hides the wait panel. The
 * item list is emptied both before each rebuild and when btnListMuLuYinCang closes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;

public class PanelDesignLeft : APanelUniversalOnEnable
{
    /// <summary>
    /// Each button that gets hover wiring in Start needs a child named Tip, because the handlers
    /// look it up with transform.Find on every enter and exit.
    /// </summary>
    public Button btnJiuDianChangJing;
    public Button btnDuLiBeiJing;
    public Button btnChengTaoBeiJing;
    public Button btnWuTaiTTai;
    public Button btnHuaYiSheJi;
    public Button btnLuYin;
    public Button btnZhuoYi;
    public Button btnJiaoJieQu;
    public Button btnDaoJvKu;
    public Button btnDaoJvQiXie;
    public Button btnDengGuang;
    public Button btnRenWu;
    public Button btnBenDiShangChuan;
    public Button btnGeRenZhongXin;

    public GameObject listMuLu;
    public Button btnListMuLuYinCang;
    public GameObject oneDesignMuLuItem;
    public ScrollRect instParent;
    public Transform leftGroup;
    public Button btnSuoDing;
    public Button btnGeRenZhongXinGeRenZhongXin;
    public Button btnBangZhu;
    public Button btnGuanFangWangZhan;
    public Button btnFanHuiZhanShi;

    // Use this for initialization
    void Start()
    {
        // Each PointerEnter/PointerExit pair below follows the same pattern: entering first calls
        // SetAsLastSibling so the panel draws on top, then shows the button's Tip child, and
        // exiting hides it again.
        btnJiuDianChangJing.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnJiuDianChangJing.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnJiuDianChangJing.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnJiuDianChangJing.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnDuLiBeiJing.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnDuLiBeiJing.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnDuLiBeiJing.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnDuLiBeiJing.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnChengTaoBeiJing.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnChengTaoBeiJing.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnChengTaoBeiJing.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnChengTaoBeiJing.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnWuTaiTTai.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnWuTaiTTai.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnWuTaiTTai.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnWuTaiTTai.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnHuaYiSheJi.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnHuaYiSheJi.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnHuaYiSheJi.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnHuaYiSheJi.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnLuYin.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnLuYin.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnLuYin.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnLuYin.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnZhuoYi.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnZhuoYi.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnZhuoYi.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnZhuoYi.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnJiaoJieQu.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnJiaoJieQu.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnJiaoJieQu.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnJiaoJieQu.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnDaoJvKu.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnDaoJvKu.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnDaoJvKu.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnDaoJvKu.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnDaoJvQiXie.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnDaoJvQiXie.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnDaoJvQiXie.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnDaoJvQiXie.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnDengGuang.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnDengGuang.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnDengGuang.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnDengGuang.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnBenDiShangChuan.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnBenDiShangChuan.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnBenDiShangChuan.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnBenDiShangChuan.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnGeRenZhongXin.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnGeRenZhongXin.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnGeRenZhongXin.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnGeRenZhongXin.transform.Find("Tip").gameObject.SetActive(false);
        });

        btnSuoDing.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            SetAsLastSibling();
            btnSuoDing.transform.Find("Tip").gameObject.SetActive(true);
        });

        btnSuoDing.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            btnSuoDing.transform.Find("Tip").gameObject.SetActive(false);
        });

        // Hides the list and clears the scroll content with the same DestroyChinds call that
        // InitChanPins makes before rebuilding, so a closed list keeps no items.
        btnListMuLuYinCang.onClick.AddListener(() =>
        {
            listMuLu.SetActive(false);
            instParent.content.DestroyChinds();
        });

        // The singleton instance is resolved once here, at Start, and the listener is bound to
        // that instance's method, so CanvasSpaceOverlay and its panels must already exist when
        // this Start runs.
        btnGeRenZhongXinGeRenZhongXin.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.OnClickBtnGeRenZhongXin);

        btnBangZhu.onClick.AddListener(ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.Show);

        // Opens a confirmation through panelSelect.OnShow; the site is opened only in the confirm
        // callback, so dismissing the dialog does nothing.
        btnGuanFangWangZhan.onClick.AddListener(()=>
        {
            ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("是否访问示例官方网站?", () =>
            {
                Application.OpenURL("http://www.designstudio.example");
            });
        });

        btnFanHuiZhanShi.onClick.AddListener(ASingletonObject<CanvasDesign>.Instance.ToMainScene);
    }

    public void OnOneGetDataButtonClick(OneGetDataButton one)
    {
        // Cancels any fetch or rebuild coroutine still running on this component, so a slower
        // earlier request cannot overwrite the list for the latest click.
        StopAllCoroutines();
        ASingletonObject<CanvasShow>.Instance.panelWait.Show();
        // listMuLu is moved to the end of its siblings first and the return button second; if they
        // share a parent, the button ends up drawn above the list.
        listMuLu.transform.SetAsLastSibling();
        btnFanHuiZhanShi.transform.SetAsLastSibling();
        // The fetch runs as a coroutine on this component, and its callback starts InitChanPins
        // with the same button, so both stop together on the next click.
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetMoXingLieBiaoFileName(one.oneId, one.twoId, null, (x) => StartCoroutine(InitChanPins(x, one))));
    }

    /// <summary>
    /// Shows the list, sets its width from the column count, replaces the old items with one
    /// instantiated item per product, then waits a frame before resetting the scroll and hiding the
    /// wait panel. The new items' data comes only from the chanPin field set here.
    /// </summary>
    public IEnumerator InitChanPins(List<OneChanPin> oneChanPins, OneGetDataButton one)
    {
        listMuLu.SetActive(true);

        var rt = listMuLu.GetComponent<RectTransform>();

        int jieLie = GetJiLie(one);

        // Only the width changes and the height is kept. For example, a key of 桌花 gives 3 columns
        // and a width of 424, while any unlisted key gives 2 columns and a width of 300. GetJiLie
        // never returns another value, so the 0 branch is not reached from this call.
        rt.sizeDelta = new Vector2(jieLie == 2 ? 300 : jieLie == 3 ? 424 : 0, rt.sizeDelta.y);

        instParent.content.DestroyChinds();
        List<OneDesignMuLuItem> ones = new List<OneDesignMuLuItem>();
        for (int i = 0; i < oneChanPins.Count; i++)
        {
            // Each item is an instance of the oneDesignMuLuItem template parented under the scroll
            // content. The template must carry an OneDesignMuLuItem component.
            var go = Instantiate(oneDesignMuLuItem, instParent.content);

            var one1 = go.GetComponent<OneDesignMuLuItem>();
            one1.chanPin = oneChanPins[i];
            // Items are named by their index, so the third product's object is named "2".
            go.name = i.ToString();
            ones.Add(one1);
        }


        // Waits until the end of the frame so the layout can account for the new items before the
        // scroll position is set.
        yield return new WaitForEndOfFrame();

        // A normalized vertical position of 1 puts the list at its top.
        instParent.verticalNormalizedPosition = 1;
        ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
    }

    /// <summary>
    /// Maps a button's key to a column count of 3 for the five listed keys and 2 for anything else.
    /// A null key also falls to the default case.
    /// </summary>
    public int GetJiLie(OneGetDataButton one)
    {
        switch (one.key)
        {
            case "背景":
            case "地排花":
            case "背景花":
            case "桌花":
            case "可调色花艺":
                return 3;
            default:
                return 2;
        }
    }

    /// <summary>
    /// Calls the OnEnable inherited from APanelUniversalOnEnable again, then moves leftGroup to the
    /// end of its siblings so it renders above them while a tip is shown.
    /// </summary>
    public void SetAsLastSibling()
    {
        OnEnable();
        leftGroup.SetAsLastSibling();
    }
}
