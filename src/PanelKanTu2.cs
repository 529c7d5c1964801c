/*
 * Shows one library's items as pages in a grid, loading them from the server or, for local
 * content, from folders under the streaming assets path. Server requests run as coroutines on the
 * NetProbably singleton with InstantiatedDirectory as the callback that rebuilds the grid and page
 * count, while OnBenDiFree builds the grid straight from disk. The label texts of btnBenDi,
 * btnJingXuan, btnShouCang and btnShaiXuan hold the current mode and are read back by Init,
 * InitNoLocal and the click handlers. OnReset and OnDisable return the labels and the fields
 * nowKanDe, nowKanDeShouCang and isBenDi to their start values. A floating, draggable mode lets a
 * super VIP switch library from four tiles, and page counts are computed at eight items per page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// 图库
/// </summary>
public class PanelKanTu2 : APanelUniversalOnEnable
{
    /// <summary>
    /// 当前位置
    /// </summary>
    public Text textNowPos;
    /// <summary>
    /// 回首页
    /// </summary>
    public Button btnGoHome;
    /// <summary>
    /// 本地
    /// </summary>
    public Button btnBenDi;
    /// <summary>
    /// 创建本地内容
    /// </summary>
    public Button btnAddLocal;
    /// <summary>
    /// 收藏
    /// </summary>
    public Button btnShouCang;
    /// <summary>
    /// 精选
    /// </summary>
    public Button btnJingXuan;
    /// <summary>
    /// 转换否则乱
    /// </summary>
    public Transform AScrollToInsPrefabItem;
    /// <summary>
    /// 网络
    /// </summary>
    public GameObject prefabItem;
    /// <summary>
    /// 本地
    /// </summary>
    public GameObject prefabItemLocal;
    /// <summary>
    /// 当前看的
    /// </summary>
    public string nowKanDe;// "婚礼作品图库" "婚礼视频库" "婚礼设计图库" "3D虚拟婚礼展示"
    public Color shouCang;
    public Color shouCangDe;
    /// <summary>
    /// 现在收藏中展示的
    /// </summary>
    public int nowKanDeShouCang = -1;
    /// <summary>
    /// Shown only while the favourites view is on, through OnShouCangChangeBtnKan(true); Start
    /// wires its click to panelShouCang.Init.
    /// </summary>
    public Button btnChaKanZhuanJi;
    /// <summary>
    /// 筛选按钮
    /// </summary>
    public Button btnShaiXuan;
    /// <summary>
    /// 收藏是什么
    /// </summary>
    public string nowShouCang;
    /// <summary>
    /// 是否是本地
    /// </summary>
    public bool isBenDi;
    /// <summary>
    /// Visible only while nowKanDe is "3D虚拟婚礼展示", as set in ChangeYangShi.
    /// </summary>
    public Button btnSao;
    /// <summary>
    /// Swipe page turning depends on which overlay panels are open, so it is worked out again each
    /// time this panel is enabled.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        SetSlideLeftAndRightToTurnPages();
    }
    // Use this for initialization  
    public void Start()  
    {
        // Layout is adjusted for the device before any listener is added; the singletons used
        // below must already exist when Start runs.
        SetDeviceModelStyle();
        btnGoHome.onClick.AddListener(OnClickBtnGoHome);
        btnJingXuan.onClick.AddListener(OnClickBtnJingXuan);
        btnShouCang.onClick.AddListener(OnClickBtnShouCang);
        btnChaKanZhuanJi.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.Init);
        btnSao.onClick.AddListener(OnClickBtnSao);
        btnSouSuo.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelDaJiaDouZaiSou.Show);
        btnShaiXuan.onClick.AddListener(OnClickBtnShaiXuan);
        btnAddLocal.onClick.AddListener(OnClickBtnAddLocal);
        if (btnBenDi)//在主页里
        {
            btnBenDi.onClick.AddListener(OnClickBtnBenDi);
        }
        // The floating-mode buttons are optional, so each one is wired only when it has been
        // assigned.
        if (btnOnShowUserHideItemClose)//显示或隐藏控制板
        {
            btnOnShowUserHideItemClose.onClick.AddListener(OnClickBtnOnShowUserHideItemClose);
        }
        if (btnOnShowUserHideItem3D)
        {
            btnOnShowUserHideItem3D.onClick.AddListener(OnClickBtnOnShowUserHideItem3D);
        }
        if (btnOnShowUserHideItemTu)
        {
            btnOnShowUserHideItemTu.onClick.AddListener(OnClickBtnOnShowUserHideItemTu);
        }
        if (btnOnShowUserHideItemShiPin)
        {
            btnOnShowUserHideItemShiPin.onClick.AddListener(OnClickBtnOnShowUserHideItemShiPin);
        }
        if (btnOnShowUserHideItemSheJi)
        {
            btnOnShowUserHideItemSheJi.onClick.AddListener(OnClickBtnOnShowUserHideItemSheJi);
        }
    }

    /// <summary>
    /// Only a super VIP reaches the scan panel; every other user is sent to the contact-service
    /// panel.
    /// </summary>
    public void OnClickBtnSao()
    {
        if (ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP)
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelSaoYiSao.Show();
        }
        else
        {
            ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.Show();
        }
    }

    /// <summary>
    /// The four tile handlers share one pattern. The chosen tile's target graphic is renamed
    /// "Select" and the other three "0", because GetnShowUserHideNowKanDe reads those names to pick
    /// the library while the panel is scaled. The selector is then hidden and the matching
    /// main-centre button's click is replayed. The names are set before that click so that any load
    /// it starts already sees the new choice.
    /// </summary>
    public void OnClickBtnOnShowUserHideItemSheJi()
    {
        btnOnShowUserHideItemSheJi.targetGraphic.name = "Select";
        btnOnShowUserHideItem3D.targetGraphic.name = btnOnShowUserHideItemShiPin.targetGraphic.name = btnOnShowUserHideItemTu.targetGraphic.name = "0";
        SelectHideAndInit(ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.btnHunLiSheJi.onClick.Invoke);
    }

    public void OnClickBtnOnShowUserHideItemShiPin()
    {
        btnOnShowUserHideItemShiPin.targetGraphic.name = "Select";
        btnOnShowUserHideItem3D.targetGraphic.name = btnOnShowUserHideItemSheJi.targetGraphic.name = btnOnShowUserHideItemTu.targetGraphic.name = "0";
        SelectHideAndInit(ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.btnHunLiShiPin.onClick.Invoke);
    }

    public void OnClickBtnOnShowUserHideItemTu()
    {
        btnOnShowUserHideItemTu.targetGraphic.name = "Select";
        btnOnShowUserHideItem3D.targetGraphic.name = btnOnShowUserHideItemSheJi.targetGraphic.name = btnOnShowUserHideItemShiPin.targetGraphic.name = "0";
        SelectHideAndInit(ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.btnHunLiZuoPin.onClick.Invoke);
    }

    public void OnClickBtnOnShowUserHideItem3D()
    {
        btnOnShowUserHideItem3D.targetGraphic.name = "Select";
        btnOnShowUserHideItemTu.targetGraphic.name = btnOnShowUserHideItemSheJi.targetGraphic.name = btnOnShowUserHideItemShiPin.targetGraphic.name = "0";
        SelectHideAndInit(ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.btnHunLiZhanShi.onClick.Invoke);
    }

    /// <summary>
    /// Works as a toggle on selectHideItem. When the selector is visible, it undoes what
    /// OnShowUserHideItem set up: it restores the title, returns to full scale, hides the bottom
    /// image, hides the panel and removes the drag and tilt components. Otherwise it shows the
    /// selector again and empties the grid.
    /// </summary>
    public void OnClickBtnOnShowUserHideItemClose()
    {
        if (selectHideItem.activeSelf)
        {
            title.SetActive(true);
            onShowHideTitle.SetActive(false);
            transform.localScale = Vector3.one;
            RectTransform rect = transform as RectTransform;
            // Zero offsets put the rect's edges back on its anchors, which undoes the centring
            // done by OnShowUserHideItem.
            rect.offsetMax = rect.offsetMin = new Vector2(0, 0);
            buttom.GetComponent<Image>().enabled = false;
            Hide();
            selectHideItem.SetActive(false);
            UIDragObjectUGUI uiDragObjectUgui = GetComponent<UIDragObjectUGUI>();
            if (uiDragObjectUgui)
            {
                Destroy(uiDragObjectUgui);
            }
            WindowDragTilt windowDragTilt = GetComponent<WindowDragTilt>();
            if (windowDragTilt)
            {
                Destroy(windowDragTilt);
            }
        }
        else
        {
            selectHideItem.SetActive(true);
            AScrollToInsPrefabItem.DestroyChinds();
        }
    }

    /// <summary>
    /// The button label holds the local-mode state. On Free and Pay, a label of "本地" switches to
    /// local mode and relabels the button "全部", while "全部" switches back to the server list.
    /// Expired versions only get a notice, and any other version is logged.
    /// </summary>
    public void OnClickBtnBenDi()
    {
        switch (ASingletonObject<UserInfo>.Instance.softwareVersion)
        {
            case ThisSoftwareVersion.Free:
            case ThisSoftwareVersion.Pay:
                bool isIn;
                // isIn is taken from the label before it changes. A label of "本地" gives isIn =
                // true and the new label "全部"; a label of "全部" gives false and "本地".
                btnBenDi.GetComponentInChildren<Text>().text = (isIn = btnBenDi.GetComponentInChildren<Text>().text == "本地") ? "全部" : "本地";
                isBenDi = isIn;
                // In local mode the latest and favourites buttons are hidden (and the filter
                // button too on Free), so pass the opposite of isIn.
                OnBenDi(!isIn);
                if (isIn)
                {
                    OnBenDi(1);
                }
                else
                {
                
                    // Leaving local mode starts again at page 1 with every label reset. Because
                    // btnBenDi then reads "本地", Init goes to InitNoLocal.
                    pageManager.AskPage = 1;
                    OnReset();
                    Init();
                }
                break;
            case ThisSoftwareVersion.PayExpired:
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("您的超级会员已经过期\n不能再使用此功能");
                break;
            default:
                Debug.LogError(string.Format("{0}!!!!!!!!!!", ASingletonObject<UserInfo>.Instance.softwareVersion));
                break;
        }
    }
    /// <summary>
    /// A label of "筛选" means no filter is active, so the filter panel opens with the last page
    /// result. Any other label clears the filter, reloads page 1 and restores the label.
    /// </summary>
    public void OnClickBtnShaiXuan()
    {
        if (btnShaiXuan.GetComponentInChildren<Text>().text == "筛选")
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelShaiXuan.Init(nowOneReturnedData.data);
        }
        else
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelShaiXuan.nowShaiXuan.Reset();
            pageManager.AskPage = 1;

            Init();
            btnShaiXuan.GetComponentInChildren<Text>().text = "筛选";
        }
    }
    /// <summary>
    /// Free users get the VIP prompt for an empty library and for the design or 3D libraries, and
    /// the cloud-upload choice for the others. Pay users open the create-local panel. Expired users
    /// only get a notice.
    /// </summary>
    public void OnClickBtnAddLocal()
    {
        switch (ASingletonObject<UserInfo>.Instance.softwareVersion)
        {
            case ThisSoftwareVersion.Free:
                //是空的 或者供示范的 库
                if (
                    string.IsNullOrEmpty(nowKanDe) ||
                    nowKanDe == "婚礼设计图库" || nowKanDe == "3D虚拟婚礼展示")
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
                }
                else
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectShangChuanYunDuan.Show();
                }
                break;
            case ThisSoftwareVersion.Pay:
                OnenLocalShangChuanPanel();
                break;
            case ThisSoftwareVersion.PayExpired:
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("您的超级会员已经过期\n不能再使用此功能");
                break;
            default:
                Debug.LogError("!!!!!!!");
                break;
        }
    }
    /// <summary>
    /// Favourites always start at page 1. A label of "收藏" fetches all favourites of the current
    /// library type, and the completion callback switches the buttons into favourites mode. Any
    /// other label leaves favourites mode through Init. Init does nothing when btnBenDi is
    /// unassigned.
    /// </summary>
    public void OnClickBtnShouCang()
    {
        pageManager.AskPage = 1;

        if (btnShouCang.GetComponentInChildren<Text>().text == "收藏")
        {
            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetShouCang(ASingletonObject<UserInfo>.Instance.accessToken, ShouCangDuiYingGuanXi(), null,
                pageManager.AskPage.ToString(),
                InstantiatedDirectory,
                () =>
                {
                    // -2 marks "all favourites": InitNoLocal then sends a null category. -1 marks
                    // the normal list, and any other value is sent as the category number.
                    nowKanDeShouCang = -2;
                    OnShouCangChangeBtnKan(true);
                    ShowAllShouCang(">全部收藏");
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.Init();
                }));
        }
        else
        {
            nowKanDeShouCang = -1;
            Init(null, () =>{OnShouCangChangeBtnKan(false);});
        }
    }

    public void OnClickBtnJingXuan()
    {
        // The label names the mode the next click switches to. "最新" is the start value and means
        // all items are shown; "全部" means only the latest, and InitNoLocal then sends "1" and
        // appends ">最新" to the location.
        btnJingXuan.GetComponentInChildren<Text>().text = btnJingXuan.GetComponentInChildren<Text>().text =="最新" ? "全部" : "最新";
        pageManager.AskPage = 1;
        Init();
    }
    public void OnClickBtnGoHome()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.Show();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelVIP.gameObject.SetActive(false);
        Hide();
    }

    /// <summary>
    /// Only the iPhone X and XS Max models get changed positions, a 94% grid scale and a taller
    /// bottom bar anchor; every other model keeps the prefab layout.
    /// </summary>
    public void SetDeviceModelStyle()
    {
        switch (ASingletonObject<DeviceModel>.Instance.deviceModelType)
        {
            case DeviceModelType.Default:
                break;
            case DeviceModelType.IPhoneX:
            case DeviceModelType.IPhoneXsMax:
                pageManager.LeftBtn.GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(94, 50);
                AScrollToInsPrefabItem.transform.localScale =
                    new Vector3(0.94f, 0.94f, 0.94f);
                AScrollToInsPrefabItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(28, 22);
                childButtom.GetComponent<RectTransform>().anchorMax =
                    new Vector2(1, 0.126f);
                childButtom.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(0, 22);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// isBiaJi and the title are set before Show, so the panel opens with these values already in
    /// place.
    /// </summary>
    public void OnenLocalShangChuanPanel()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.isBiaJi = false;

        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.textTitle.text = "新建本地素材";
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.Show();
    }

    [HideInInspector]
    public GameObject onShowHideTitle;
    [HideInInspector]
    public GameObject title;
    [HideInInspector]
    public GameObject buttom;
    [HideInInspector]
    public Button btnOnShowUserHideItemClose;
    [HideInInspector]
    public Button btnOnShowUserHideItem3D;
    [HideInInspector]
    public Button btnOnShowUserHideItemTu;
    [HideInInspector]
    public Button btnOnShowUserHideItemShiPin;
    [HideInInspector]
    public Button btnOnShowUserHideItemSheJi;
    
    /// <summary>
    /// Its active state decides which branch OnClickBtnOnShowUserHideItemClose takes.
    /// </summary>
    [HideInInspector]
    public GameObject selectHideItem;//隐藏界面控制
    public GameObject childButtom;//下面的按钮
    public Button btnSouSuo;
    /// <summary>
    /// Badge that InstantiatedDirectory shows only when the server's zuixin_count is not zero.
    /// </summary>
    public GameObject zuiXinCount;
    /// <summary>
    /// AskPage is the page to request next; CurrentAllPage is the page total that the load routines
    /// set before calling Init.
    /// </summary>
    public PanelPageManager pageManager;
    /// <summary>
    /// Holds the last page result given to InstantiatedDirectory; its data is handed to the filter
    /// panel.
    /// </summary>
    public OnePageCatalogData nowOneReturnedData;
    /// <summary>
    /// The selector is always hidden; a null action leaves it at that.
    /// </summary>
    public void SelectHideAndInit(Action action)
    {
        selectHideItem.SetActive(false);
        if (action != null) action();
    }

    /// <summary>
    /// true shows the server-mode buttons. The filter button is touched only on the Free version
    /// and only when the UserInfo singleton exists; otherwise it keeps its state.
    /// </summary>
    public void OnBenDi(bool isIn)
    {
        btnJingXuan.gameObject.SetActive(isIn);
        btnShouCang.gameObject.SetActive(isIn);
        if (ASingletonObject<UserInfo>.Instance && ASingletonObject<UserInfo>.Instance.softwareVersion ==
            ThisSoftwareVersion.Free)
        {
            btnShaiXuan.gameObject.SetActive(isIn);
        }
    }

    /// <summary>
    /// Super VIP only. Other users get the VIP prompt, and its action is set to hide the
    /// personal-centre panel.
    /// </summary>
    public void OnShowUserHideItem()
    {
        if (ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP)
        {
            title.SetActive(false);
            onShowHideTitle.SetActive(true);
            selectHideItem.SetActive(true);
            // A scale other than one is what InitNoLocal takes to mean floating mode, so this 0.9
            // scale also switches the library choice over to the tiles.
            transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            // Sets the pivot to the screen centre in pixels. The integer division drops half a
            // pixel on odd screen sizes.
            transform.position = new Vector3(Screen.width / 2, Screen.height / 2);
            buttom.GetComponent<Image>().enabled = true;
            Show();
            // OnClickBtnOnShowUserHideItemClose destroys both of these components again when it
            // leaves floating mode.
            gameObject.AddComponent<UIDragObjectUGUI>();
            gameObject.AddComponent<WindowDragTilt>();

            // Each tile copies the cover texture and the Chinese and English names from its
            // matching main-centre button, so the tiles match the home screen.
            btnOnShowUserHideItem3D.GetComponentInChildren<DisplayUGUI>()._defaultTexture = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.btnHunLiZhanShi.GetComponentInChildren<DisplayUGUI>()._defaultTexture;
            btnOnShowUserHideItem3D.transform.Find("BG/TextName").GetComponent<Text>().text =
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.hunLiZhanShiName.text;
            btnOnShowUserHideItem3D.transform.Find("BG/TextNameEN").GetComponent<Text>().text =
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.hunLiZhanShiNameEN.text;

            btnOnShowUserHideItemTu.GetComponentInChildren<DisplayUGUI>()._defaultTexture = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.btnHunLiZuoPin.GetComponentInChildren<DisplayUGUI>()._defaultTexture;
            btnOnShowUserHideItemTu.transform.Find("BG/TextName").GetComponent<Text>().text =
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.hunLiZuoPinName.text;
            btnOnShowUserHideItemTu.transform.Find("BG/TextNameEN").GetComponent<Text>().text =
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.hunLiZuoPinNameEN.text;

            btnOnShowUserHideItemShiPin.GetComponentInChildren<DisplayUGUI>()._defaultTexture = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.btnHunLiShiPin.GetComponentInChildren<DisplayUGUI>()._defaultTexture;
            btnOnShowUserHideItemShiPin.transform.Find("BG/TextName").GetComponent<Text>().text =
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.hunLiShiPinName.text;
            btnOnShowUserHideItemShiPin.transform.Find("BG/TextNameEN").GetComponent<Text>().text =
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.hunLiShiPinNameEN.text;

            btnOnShowUserHideItemSheJi.GetComponentInChildren<DisplayUGUI>()._defaultTexture = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.btnHunLiSheJi.GetComponentInChildren<DisplayUGUI>()._defaultTexture;
            btnOnShowUserHideItemSheJi.transform.Find("BG/TextName").GetComponent<Text>().text =
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.hunLiSheJiName.text;
            btnOnShowUserHideItemSheJi.transform.Find("BG/TextNameEN").GetComponent<Text>().text =
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.hunLiSheJiNameEN.text;
        }
        else
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.action =
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.Hide;
        }
    }

    /// <summary>
    /// index is a 1-based page. Free reads local folders from disk, Pay asks the server for
    /// uploaded local content, and every other version is only logged.
    /// </summary>
    public void OnBenDi(int index)
    {
        switch (ASingletonObject<UserInfo>.Instance.softwareVersion)
        {
            case ThisSoftwareVersion.Free:
                OnBenDiFree(index);
                break;
            case ThisSoftwareVersion.Pay:
                GetShangChuanBenDi(index.ToString());
                break;
            case ThisSoftwareVersion.PayExpired:
            default:
                Debug.LogError(string.Format("{0}!!!!!!!",ASingletonObject<UserInfo>.Instance.softwareVersion));
                break;
        }
    }

    /// <summary>
    /// Lists the subfolders of LocalWork with the newest write time first, keeps those whose name
    /// starts with the library prefix, and builds one page of at most eight items. If DuiYingGuanXi
    /// returns null, StartsWith throws ArgumentNullException.
    /// </summary>
    public void OnBenDiFree(int index)
    {
        DirectoryInfo dirInfo = new DirectoryInfo(
                ASingletonObject<AddressData>.Instance.streamingAssetsPath +
                "/LocalWork");

        // Reverse after OrderBy gives newest-first order; filtering after sorting keeps that
        // order.
        DirectoryInfo[] ss = dirInfo.GetDirectories().OrderBy(d => d.LastWriteTime).ToArray()
            .Reverse().ToArray().Where(d => d.Name.StartsWith(DuiYingGuanXi())).ToArray();

        // Ceiling division: 16 folders give 2 pages, 17 give 3, and 0 give 0.
        pageManager.CurrentAllPage = (ss.Length % 8 == 0 ? ss.Length / 8 : ss.Length / 8 + 1);
        pageManager.Init(index);

        AScrollToInsPrefabItem.DestroyChinds();
        // j runs from (index-1)*8 to min(count, index*8). With 17 folders, page 2 covers 8 to 15
        // and page 3 covers only 16; a page beyond the last builds nothing.
        for (int i = (ss.Length < index * 8 ? ss.Length : index * 8), j = (index - 1) * 8; j < i; j++)
        {
            int a = j;
            GameObject gameObject = Instantiate(prefabItemLocal, AScrollToInsPrefabItem);


            OneLocalMuLuItem oneMuLuItem =
                        gameObject.GetComponent<OneLocalMuLuItem>();
            oneMuLuItem.path = ss[a].FullName;
            // The prefix filter guarantees at least one '_', so [1] exists. It is the text between
            // the first and second underscore.
            gameObject.GetComponentInChildren<Text>().text = ss[a].Name.Split('_')[1];

            FileInfo[] files = ss[a].GetFiles();
            for (int k = 0; k < files.Length; k++)
            {
                if (files[k].Name.StartsWith("FengMian"))
                {
                    oneMuLuItem.fengMianUrl = files[k].FullName;

                    StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(
                        gameObject.GetComponentInChildren<DisplayUGUI>(),
                        "file://" + files[k].FullName));
                    break;
                }
            }


        }
    }

    /// <summary>
    /// An empty page falls back to pageManager.AskPage. The twelfth argument is "1" here where
    /// InitNoLocal passes null, and search text is still included through GetSouSuo.
    /// </summary>
    public void GetShangChuanBenDi(string page = null, string col = null, string sty = null, string huan = null, Action actionIsOk = null, string Product_people = null)
    {
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetShouYeChanPinLieBiao(
            ASingletonObject<UserInfo>.Instance.accessToken, nowKanDe,
            InstantiatedDirectory,
            string.IsNullOrEmpty(page) ? pageManager.AskPage.ToString() : page, col, sty,
            huan, null, GetSouSuo(), null, actionIsOk, "1", null, Product_people));
    }

    /// <summary>
    /// 复位：停下还在进行的飞走动画
    /// </summary>
    public void ResetGaiWuPin()
    {
        // Cancels every LeanTween tween on this object, including the one from DoFly; the scale
        // stays wherever the tween stopped.
        LeanTween.cancel(gameObject);
    }

    /// <summary>
    /// 飞走：缩小到看不见，开始时调用 onStart，飞完调用 onComplete
    /// </summary>
    public void DoFly(Action onStart, Action onComplete)
    {
        // onStart is called directly, so it must not be null. onComplete runs after the 0.5 second
        // shrink to zero scale.
        onStart();
        LeanTween.scale(gameObject, Vector3.zero, 0.5f).setOnComplete(onComplete);
    }

    /// <summary>
    /// 这个还真不确定要不要分开写
    /// </summary>
    public void Init(string str = null, Action action = null)
    {
        // The btnBenDi label chooses the source: "全部" means local mode, which reloads the current
        // AskPage and ignores str and action. Without btnBenDi the method does nothing.
        if (btnBenDi)
        {
            if (btnBenDi.GetComponentInChildren<Text>().text == "全部")
            {
                OnBenDi(pageManager.AskPage);
            }
            else
            {
                InitNoLocal(str,action);
            }
        }
    }

    /// <summary>
    /// Waits two frame ends so the scan runs after the newly instantiated items have existed for at
    /// least one frame. It then points panelKanTu3.nowItem at the first item whose product id
    /// matches; if there is no match, nowItem is left unchanged.
    /// </summary>
    public IEnumerator SetTu3NowItem()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < AScrollToInsPrefabItem.childCount; i++)
        {
            OneMuLuItem oneMuLuItem =
                    AScrollToInsPrefabItem.GetChild(i).GetComponent<OneMuLuItem>();
            if (oneMuLuItem &&
                oneMuLuItem.nowDescriptionOfAProduct.id ==
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.nowDescriptionOfAProduct.id)
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.nowItem = oneMuLuItem;
                break;
            }
        }
    }

    /// <summary>
    /// A non-empty str becomes the new library; null or empty keeps the current one. The favourites
    /// button is hidden when the display name is "搜索".
    /// </summary>
    public void InitNoLocal(string str, Action action)
    {
        if (!string.IsNullOrEmpty(str))
        {
            nowKanDe = str;
        }

        string s = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.GetBanKuanName(nowKanDe);


        btnShouCang.gameObject.SetActive(s != "搜索");

        if (btnJingXuan.GetComponentInChildren<Text>().text =="全部")
        {
            ShowAllShouCang(">最新");
        }
        else
        {
            textNowPos.text = "当前位置：" + s + "\t";
        }
        // nowKanDeShouCang == -1 means the normal list. Its filter values come from
        // panelShaiXuan.nowShaiXuan, and the latest flag from the btnJingXuan label.
        if (nowKanDeShouCang == -1)
        {
            ChangeYangShi();
            // In floating mode the library comes from the selected tile instead of nowKanDe, and
            // "0" is sent in the thirteenth argument.
            bool isJingXuan = transform.localScale != Vector3.one;
            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetShouYeChanPinLieBiao(
                ASingletonObject<UserInfo>.Instance.accessToken, isJingXuan ? GetnShowUserHideNowKanDe() :nowKanDe,
                InstantiatedDirectory, pageManager.AskPage.ToString(),
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelShaiXuan.nowShaiXuan.color,
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelShaiXuan.nowShaiXuan.style,
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelShaiXuan.nowShaiXuan.huanJing,
                null, GetSouSuo(), btnJingXuan.GetComponentInChildren<Text>().text == "最新" ? null : "1", action, null, isJingXuan ? "0" : null,
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelShaiXuan.nowShaiXuan.zhiXing));
        }
        else
        {
            // Favourites request: -2 sends a null category, and any other value sends its number
            // as text.
            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetShouCang(
                ASingletonObject<UserInfo>.Instance.accessToken, ShouCangDuiYingGuanXi(),
                nowKanDeShouCang == -2 ? null : nowKanDeShouCang.ToString(), pageManager.AskPage.ToString(), InstantiatedDirectory, action));
        }
    }

    /// <summary>
    /// Returns the trimmed search text. When the text is not empty, it also rewrites the location
    /// line. Because InitNoLocal calls this while building its request, the search term replaces
    /// the location text set just before.
    /// </summary>
    public string GetSouSuo()
    {
        string s = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.inputSouSuo.text.Trim();
        if (!string.IsNullOrEmpty(s))
        {
            ShowAllShouCang(">" + s);
        }
        return s;
    }

    /// <summary>
    /// Checks the tiles in the order 3D, 作品, 视频, 设计 and maps the first one named "Select" through
    /// GetServerName, using the first Text found under that tile. It throws when no tile is
    /// selected, so a tile must be chosen before a floating-mode load runs.
    /// </summary>
    public string GetnShowUserHideNowKanDe()
    {
        if (btnOnShowUserHideItem3D.targetGraphic.name == "Select")
        {
            return
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.GetServerName(btnOnShowUserHideItem3D
                    .GetComponentInChildren<Text>().text);
        }
        if (btnOnShowUserHideItemTu.targetGraphic.name == "Select")
        {
            return
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.GetServerName(
                    btnOnShowUserHideItemTu
                        .GetComponentInChildren<Text>().text);
        }
        if (btnOnShowUserHideItemShiPin.targetGraphic.name == "Select")
        {
            return
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.GetServerName(
                    btnOnShowUserHideItemShiPin
                        .GetComponentInChildren<Text>().text);
        }
        if (btnOnShowUserHideItemSheJi.targetGraphic.name == "Select")
        {
            return
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.GetServerName(
                    btnOnShowUserHideItemSheJi
                        .GetComponentInChildren<Text>().text);
        }
        throw new Exception("!!!!!");
    }

    /// <summary>
    /// 上次清空所有数据
    /// 实例化列表预制体
    /// </summary>
    /// <param name="data">回调的对象</param>
    /// <param name="isGetShouCang">收藏的东西数据结构不一样</param>
    public void InstantiatedDirectory(OnePageCatalogData data, bool isGetShouCang = false)
    {
        // The page total is a ceiling over allNum at eight per page; for example, 25 items give 4
        // pages.
        nowOneReturnedData = data;
        //设置所有页
        pageManager.CurrentAllPage = data.data.allNum % 8 == 0
            ? data.data.allNum / 8
            : data.data.allNum / 8 + 1;

        int page;
        // A null, empty or non-numeric page string falls back to page 1.
        if (int.TryParse(data.data.page, out page))
        {
        }
        else
        {
            page = 1;
        }
        //初始化页码管理器
        pageManager.Init(page);

        // The badge is hidden at zero, but its text is updated in every case.
        zuiXinCount.SetActive(data.data.zuixin_count != 0);
        zuiXinCount.GetComponentInChildren<Text>().text = data.data.zuixin_count.ToString();

        AScrollToInsPrefabItem.DestroyChinds();
        for (int i = 0; i < data.data.list.Count; i++)
        {
            // isBenDi, set by OnClickBtnBenDi, chooses the local prefab, which only receives the
            // description; network items are set up through Init with the favourites flag.
            if (isBenDi)
            {
                GameObject gameObject = Instantiate(prefabItemLocal, AScrollToInsPrefabItem);
                OneLocalMuLuItem oneMuLuItem =
                    gameObject.GetComponent<OneLocalMuLuItem>();
                oneMuLuItem.nowDescriptionOfAProduct = data.data.list[i];
            }
            else
            {
                GameObject gameObject = Instantiate(prefabItem, AScrollToInsPrefabItem);
                OneMuLuItem oneMuLuItem =
                    gameObject.GetComponent<OneMuLuItem>();
                oneMuLuItem.Init(data.data.list[i],isGetShouCang);
            }
        }
        // The long-press favourites hint opens on every load for as long as PlayerPrefs lacks its
        // key.
        if (!PlayerPrefs.HasKey(PanelTiShiChangAnShouCang.key))
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiChangAnShouCang.Show();
        }
        // Only network items carry OneMuLuItem, so the current-item lookup is skipped in local
        // mode.
        if (!isBenDi)
        {
            StartCoroutine(SetTu3NowItem());
        }
    }

    /// <summary>
    /// 全收藏就是btnShouCang按钮更新文本的时候需要传进来
    /// </summary>
    public void ShowAllShouCang(string vv)
    {
        // The suffix is joined with no separator, for example the display name followed by
        // ">全部收藏".
        textNowPos.text = string.Format("当前位置：{0}{1}",
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.GetBanKuanName(nowKanDe),
            vv);
    }

    /// <summary>
    /// Maps the four library names to local folder prefixes. Any other value is logged and returns
    /// null.
    /// </summary>
    public string DuiYingGuanXi()
    {
        switch (nowKanDe)
        {
            case "婚礼作品图库":
                return "1_";
            case "婚礼视频库":
                return "2_";
            case "婚礼设计图库":
                return "3_";
            case "3D虚拟婚礼展示":
                return "4_";
            default:
                Debug.LogError(string.Format("{0}!!!!!!!!!!", nowKanDe));
                return null;
        }
    }

    /// <summary>
    /// Free hides the local button for an empty library and for the design and 3D libraries; Pay
    /// and Expired hide it only for an empty library; any other version throws. Even when not
    /// hidden, the button shows only for a super VIP.
    /// </summary>
    public void ChangeYangShi()
    {
        bool isHide;
        switch (ASingletonObject<UserInfo>.Instance.softwareVersion)
        {
            case ThisSoftwareVersion.Free:
                isHide = string.IsNullOrEmpty(nowKanDe) ||  nowKanDe == "婚礼设计图库" || nowKanDe == "3D虚拟婚礼展示";
                break;
            case ThisSoftwareVersion.Pay:
            case ThisSoftwareVersion.PayExpired:
                isHide = string.IsNullOrEmpty(nowKanDe);
                break;
            default:
                throw new Exception("!!!!!!!!"+ASingletonObject<UserInfo>.Instance.softwareVersion);
        }
         btnBenDi.gameObject.SetActive(!isHide && ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP);

        btnSao.gameObject.SetActive(nowKanDe == "3D虚拟婚礼展示");
    }

    /// <summary>
    /// 收藏点击时候用的函数
    /// </summary>
    /// <returns></returns>
    public string ShouCangDuiYingGuanXi(string n = null)
    {
        string nowKanDe1 = string.IsNullOrEmpty(n) ? nowKanDe : n;
        switch (nowKanDe1)
        {
            case "3D虚拟婚礼展示":
                return "1";
            case "婚礼作品图库":
                return "2";
            case "婚礼视频库":
                return "3";
            case "婚礼设计图库":
                return "4";
            default:
                if (!string.IsNullOrEmpty(nowShouCang))
                {
                    return ShouCangDuiYingGuanXi(nowShouCang);
                }
                else
                {
                   throw new Exception(nowKanDe1 + "!!!!!");
                }
        }
    }
    /// <summary>
    /// 当收藏改变按钮状态 因为在这界面里边的收藏和非收藏的按钮不一样，收藏的开关
    /// </summary>
    /// <param name="kan"></param>
    public void OnShouCangChangeBtnKan(bool kan)
    {
        
        // true enters favourites mode: the filter and latest buttons are hidden, the album button
        // is shown, and the favourites label becomes "返回上层". The local button appears only outside
        // favourites and only for a super VIP.
        btnShaiXuan.gameObject.SetActive(!kan);
        btnJingXuan.gameObject.SetActive(!kan);
        btnChaKanZhuanJi.gameObject.SetActive(kan);
        btnShouCang.GetComponentInChildren<Text>().text = kan ? "返回上层" : "收藏";
        if (btnBenDi && ASingletonObject<UserInfo>.Instance)
        {
            btnBenDi.gameObject.SetActive(!kan && ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP);
        }
    }

    /// <summary>
    /// 初始状态，关closs时候
    /// </summary>
    public void OnReset()
    {
        // Resets the labels that hold the mode state, but not the fields nowKanDeShouCang and
        // isBenDi; OnDisable resets those separately.
        if (btnBenDi)
        {
            btnBenDi.GetComponentInChildren<Text>().text = "本地";
        }
        btnJingXuan.GetComponentInChildren<Text>().text = "最新";
        btnShouCang.GetComponentInChildren<Text>().text = "收藏";
        btnShaiXuan.GetComponentInChildren<Text>().text = "筛选";
    }

    /// <summary>
    /// Swipe paging is enabled only while none of the eight listed panels is active. When either
    /// canvas singleton is missing, it keeps its previous state. The SlideLeftAndRightToTurnPages
    /// component must be on this object.
    /// </summary>
    public void SetSlideLeftAndRightToTurnPages()
    {
        if (ASingletonObject<CanvasSpaceOverlay>.Instance &&
            ASingletonObject<CanvasShow>.Instance)
        {
            GetComponent<SlideLeftAndRightToTurnPages>().enabled =
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.gameObject.activeSelf == false &&
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.gameObject.activeSelf == false &&
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelShaiXuan.gameObject.activeSelf == false &&
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.gameObject.activeSelf == false &&
                 ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.gameObject.activeSelf == false &&
                 ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.gameObject.activeSelf == false &&
                 ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.gameObject.activeSelf == false &&
                 ASingletonObject<CanvasShow>.Instance.panelTiShi.gameObject.activeSelf == false;
        }
    }

    /// <summary>
    /// Returns the panel to its starting state: labels, filter, button visibility, mode fields,
    /// page manager, grid, badge, search text and hints. Memory cleanup runs only when the
    /// GameManager singleton exists.
    /// </summary>
    public void OnDisable()
    {
        OnReset();
        SetSlideLeftAndRightToTurnPages();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelShaiXuan.nowShaiXuan.Reset();
        // Shows the server-mode buttons again in case the panel was closed while in local mode.
        OnBenDi(true);
        OnShouCangChangeBtnKan(false);
        nowKanDeShouCang = -1;
        isBenDi = false;
        pageManager.Btn_ClickBtn(0, false);
        AScrollToInsPrefabItem.DestroyChinds();
        zuiXinCount.SetActive(false);
        // The chained assignment empties the search box, nowKanDe and nowShouCang in one step. The
        // next Init without a str therefore starts with an empty library, and ChangeYangShi hides
        // the local button.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.inputSouSuo.text =  nowKanDe = nowShouCang = string.Empty;
        OnePointerEnterTiShi.CloseAll();
        if (ASingletonObject<GameManager>.Instance)
        {
            ASingletonObject<GameManager>.Instance.CleanMemory(2);
        }
    }

}
