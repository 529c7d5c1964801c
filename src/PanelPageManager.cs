/*
 * Draws a nine-slot page bar for panelKanTu2 and turns clicks on it into a requested page. AskPage
 * is the shared state. The arrows, the jump box and the slot buttons change it, and RefreshAgain
 * rewrites the slot labels around it and highlights the slot showing it. panelKanTu2.Init is then
 * called to load that page. LastPage and LastIndex remember where the bar was drawn, so ellipsis
 * slots can jump seven pages from there. Every move first asks IsCanLook and shows the VIP prompt
 * instead when the page is past the user's limit.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PanelPageManager 页码预览脚本 用于展示那看图的那一块
/// </summary>
public class PanelPageManager : ShowHideObject
{
    /// <summary>
    /// OneText
    /// </summary>
    public Text[] NineText;
    /// <summary>
    /// OneBtn
    /// </summary>
    public Button[] NineBtn;
    /// <summary>
    /// LeftBtn
    /// </summary>
    public Button LeftBtn;
    /// <summary>
    /// LeftBtn1
    /// </summary>
    public Button LeftBtn1;
    /// <summary>
    /// RightBtn
    /// </summary>
    public Button RightBtn;
    /// <summary>
    /// RightBtn1
    /// </summary>
    public Button RightBtn1;
    /// <summary>
    /// 当前的总页数
    /// </summary>
    public int CurrentAllPage = 88;
    /// <summary>
    /// 输入框
    /// </summary>
    public InputField InputNumber;
    /// <summary>
    /// 按钮跳转
    /// </summary>
    public Button jumpGoBtn;
    /// <summary>
    /// 希望发送请求的页码
    /// </summary>
    public int AskPage = 1;
    /// <summary>
    /// 表示前一页
    /// </summary>
    private int LastPage = -1;
    /// <summary>
    /// 表示上一个按钮的下标
    /// </summary>
    private int LastIndex = -1;
    /// <summary>
    /// 被选中的按钮的颜色
    /// </summary>
    public Color selectAndHighlightedColor;

    /// <summary>
    /// 开始函数
    /// </summary>
    public void Start()
    {
        LeftBtn.onClick.AddListener(Btn_Left);
        LeftBtn1.onClick.AddListener(Btn_Left);
        RightBtn.onClick.AddListener(Btn_Right);
        RightBtn1.onClick.AddListener(Btn_Right);
        jumpGoBtn.onClick.AddListener(Btn_Jump);

        // Finishing an edit in the box jumps just as the Go button does.
        InputNumber.onEndEdit.AddListener((string s) =>
        {
            Btn_Jump();
        });

        for (int i = 0; i < NineBtn.Length; i++)    //设置每一轮播按钮的点击
        {
            // Copying i into index gives each listener its own slot number; capturing the loop
            // variable would hand every listener its final value.
            int index = i;
            NineBtn[i].onClick.AddListener(() => Btn_ClickBtn(index));
        }
        // Draws page 1 as soon as the listeners are set up.
        Init(1);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="index">需要请求的页码</param>
    public void Init(int index)
    {
        AskPage = index;
        RefreshAgain();
    }

    /// <summary>
    /// 点击跳转按钮
    /// </summary>
    public void Btn_Jump()
    {
        if (string.IsNullOrEmpty(InputNumber.text))
        {
            Debug.Log("输入框的内容为空");
            return;
        }

        // Non-numeric text is ignored without a message; numbers outside 1..CurrentAllPage get a
        // hint with the maximum, e.g. 90 when there are 88 pages.
        if (int.TryParse(InputNumber.text, out int index))
        {
            if (CurrentAllPage >= index && index >= 1)
            {
                int ifi = int.Parse(InputNumber.text);
                if (IsCanLook(ifi))
                {
                    AskPage = ifi;
                }
                else
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
                    return;
                }
            }
            else
            {
                string msg = $"当前最大的页码为{CurrentAllPage}";
                Debug.Log(msg);
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(msg);
                return;
            }
            // Only a valid, viewable page reaches here: the bar is redrawn, the page loaded and
            // the box emptied.
            RefreshAgain();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init();
            InputNumber.text = string.Empty;
        }
    }

    /// <summary>
    /// 点击的一个按钮之后 设置状态
    /// </summary>
    /// <param name="index">按钮的下标</param>
    public void Btn_ClickBtn(int index, bool isInit = true)
    {
        int page = 0;
        // Slots 1 and 7 can hold "..." when there are more than 9 pages. Clicking an ellipsis
        // jumps 7 pages from LastPage. A jump that would leave 1..CurrentAllPage stops at the
        // nearer end, so page is never left at 0.
        if (index == 1 || index == 7)
        {
            string t = NineText[index].text;
            if (t != "...")
            {
                page = int.Parse(NineText[index].text);
            }
            else
            {
                // In the middle layout LastIndex is the centre slot 4, so slot 7 counts as forward
                // and slot 1 as backward; e.g. LastPage 10 gives 17 or 3.
                if (index > LastIndex && BeforeOrAfter(index))
                {
                    page = LastPage + 7;
                }
                else
                {
                    if (index < LastIndex && LastPage - 7 >= 1)
                    {
                        page = LastPage - 7;
                    }
                    else
                    {
                        page = index > LastIndex ? CurrentAllPage : 1;
                    }
                }
            }
            // Set redraws while AskPage still holds the old page, so the bar is laid out around
            // it; AskPage only changes below, after the check.
            Set(index);
        }
        else if (index == 0 || index == 8)
        {
            page = int.Parse(NineText[index].text);
            Set(index);
        }
        else
        {
            // Middle slots only recolour the bar; the labels stay as they were drawn.
            page = int.Parse(NineText[index].text);
            for (int i = 0; i < NineBtn.Length; i++)
            {
                SetBG(i);
            }
        }
        // A locked page leaves AskPage unchanged and shows the VIP prompt; with isInit false,
        // AskPage is updated without loading the page.
        if (IsCanLook(page))
        {
            AskPage = page;
            if (isInit)
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init();
            }
        }
        else
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
        }
    }

    /// <summary>
    /// 设置背景颜色
    /// </summary>
    /// <param name="i">下标</param>
    public void SetBG(int i)
    {
        // The slot whose label equals AskPage gets the highlighted colour and is stored in
        // LastIndex; all others go back to white. If no label matches, LastIndex keeps its old
        // value.
        if (NineText[i].text == AskPage.ToString())
        {
            NineBtn[i].GetComponent<Image>().color = NineBtn[i].colors.highlightedColor;
            ColorBlock col = NineBtn[i].colors;
            // The selected slot's normalColor becomes white, while unselected slots use
            // selectAndHighlightedColor as theirs.
            col.normalColor = Color.white;
            NineBtn[i].colors = col;
            LastIndex = i;
        }
        else
        {
            NineBtn[i].GetComponent<Image>().color = Color.white;
            ColorBlock colorBlock = NineBtn[i].colors;
            colorBlock.normalColor = selectAndHighlightedColor;
            NineBtn[i].colors = colorBlock;
        }
    }

    /// <summary>
    /// 左边的表示上一页
    /// </summary>
    public void Btn_Left()
    {

        // Page 1 shows a hint instead of going to page 0.
        if (AskPage == 1)  //如果是第一项
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("当前是第一页");   //那么上面显示提示
            return;
        }
        // The previous page is checked against the user's limit before AskPage moves.
        if (IsCanLook(AskPage - 1))
        {
            AskPage--;   //不是第一项 那么就减1
            LastPage = AskPage;
            LastIndex--;
            RefreshAgain();  //刷新一下状态
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init();
        }
        else
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
        }
    }

    /// <summary>
    /// 右边的表示下一页
    /// </summary>
    public void Btn_Right()
    {
        // The last page shows a hint instead of moving past CurrentAllPage.
        if (AskPage == CurrentAllPage)   //如果是最后一页  那么上面显示提示
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("当前是最后一页");
            return;
        }
        if (IsCanLook(AskPage + 1))
        {
            AskPage++;    //不然就加1
            LastPage = AskPage;
            LastIndex--;
            RefreshAgain();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init();
        }
        else
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
        }
    }

    /// <summary>
    /// 页码按钮点击之后的设置下标为Index的按钮为被点击状态
    /// </summary>
    /// <param name="index"></param>
    public void Set(int index)
    {
        // LastIndex is set first, though SetBG in RefreshAgain overwrites it again when a slot
        // matches AskPage.
        LastIndex = index;
        RefreshAgain();
    }

    /// <summary>
    /// 判断当前是要往前推7页还是往后推7页
    /// </summary>
    /// <param name="index">下标</param>
    /// <returns></returns>
    public bool BeforeOrAfter(int index)
    {
        // Slot 1 needs LastPage + 7 strictly below CurrentAllPage, while slot 7 allows equality;
        // e.g. with 88 pages and LastPage 81, slot 7 may jump to 88 but slot 1 may not.
        return (index == 1) ? LastPage + 7 < CurrentAllPage : LastPage + 7 <= CurrentAllPage;
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void RefreshAgain()
    {
        LastPage = AskPage;  //由于会使用这个做运算 所以先存储起来 等下点击按钮要使用这个 那么才能往前推 往后推

        // Up to nine pages, each page gets its own slot, e.g. 5 pages show 1-5 in slots 0-4 and
        // hide slots 5-8.
        if (CurrentAllPage <= 9)   //CurrentAllPage小于等于9
        {
            for (int i = 0; i < NineBtn.Length; i++)      //那么  0 到 8 页
            {
                if (i < CurrentAllPage)
                {
                    NineBtn[i].gameObject.SetActive(true);
                    NineText[i].text = (i + 1).ToString();
                }
                else
                {
                    NineBtn[i].gameObject.SetActive(false);
                }
                SetBG(i);
            }
        }
        else   //大于9页   xxx ... xxx+xxx
        {
            // Up to page 6, AskPage always sits in slots 0-5, followed by page 7, an ellipsis and
            // the last page; e.g. AskPage 3 with 88 pages shows 1-7, ..., 88.
            if (AskPage <= 6)     //AskPage 请求的页码
            {
                NineText[0].text = 1.ToString();
                NineText[1].text = 2.ToString();
                NineText[2].text = 3.ToString();
                NineText[3].text = 4.ToString();
                NineText[4].text = 5.ToString();
                NineText[5].text = 6.ToString();
                NineText[6].text = 7.ToString();
                NineText[7].text = "...";
                NineText[8].text = CurrentAllPage.ToString();
            }
            else if (AskPage >= CurrentAllPage - 5)
            {
                NineText[0].text = 1.ToString();
                NineText[1].text = "...";
                NineText[2].text = (CurrentAllPage - 6).ToString();
                NineText[3].text = (CurrentAllPage - 5).ToString();
                NineText[4].text = (CurrentAllPage - 4).ToString();
                NineText[5].text = (CurrentAllPage - 3).ToString();
                NineText[6].text = (CurrentAllPage - 2).ToString();
                NineText[7].text = (CurrentAllPage - 1).ToString();
                NineText[8].text = CurrentAllPage.ToString();
            }
            else
            {
                // Otherwise AskPage sits in the centre slot 4 with two pages on each side; e.g.
                // AskPage 10 shows 1, ..., 8-12, ..., 88.
                NineText[0].text = 1.ToString();
                NineText[1].text = "...";
                NineText[2].text = (AskPage - 2).ToString();
                NineText[3].text = (AskPage - 1).ToString();
                NineText[4].text = AskPage.ToString();
                NineText[5].text = (AskPage + 1).ToString();
                NineText[6].text = (AskPage + 2).ToString();
                NineText[7].text = "...";
                NineText[8].text = CurrentAllPage.ToString();
            }
            for (int i = 0; i < NineBtn.Length; i++)
            {
                NineBtn[i].gameObject.SetActive(true);
                SetBG(i);
            }
        }
        SetShowBtnLeftRight();   //设置展示左右
    }

    /// <summary>
    /// 设置展示按钮左边和右边
    /// </summary>
    public void SetShowBtnLeftRight()
    {
        // The arrows hide at either end; with a single page both pairs are hidden.
        bool showLeft = !(AskPage == 1);  //是否展示左按钮
        LeftBtn.gameObject.SetActive(showLeft);
        LeftBtn1.gameObject.SetActive(showLeft);

        bool showRight = !(AskPage == CurrentAllPage);  //是否展示右按钮
        RightBtn.gameObject.SetActive(showRight);
        RightBtn1.gameObject.SetActive(showRight);
    }

    /// <summary>
    /// 判断当前页码能否可以查看
    /// </summary>
    /// <param name="page">页码</param>
    /// <returns></returns>
    public bool IsCanLook(int page)
    {
        // Without a UserInfo instance, or when isXianZhiChaKan is false, every page is viewable.
        if (ASingletonObject<UserInfo>.Instance)
        {
            if (ASingletonObject<UserInfo>.Instance.isXianZhiChaKan)
            {
                // The limit is chosen by the library panelKanTu2 is showing, and any other name
                // uses userPageNum_1. Each limit is a string parsed on every call, and pages up to
                // and including it pass.
                switch (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe)
                {
                    case "婚礼作品图库":
                        return int.Parse(ASingletonObject<UserInfo>.Instance.loginTimesData.userPageNum_1) >= page;
                    case "婚礼视频库":
                        return int.Parse(ASingletonObject<UserInfo>.Instance.loginTimesData.userPageNum_2) >= page;
                    case "3D虚拟婚礼展示":
                        return int.Parse(ASingletonObject<UserInfo>.Instance.loginTimesData.userPageNum_3) >= page;
                    case "婚礼设计图库":
                        return int.Parse(ASingletonObject<UserInfo>.Instance.loginTimesData.userPageNum_4) >= page;
                    default:
                        return int.Parse(ASingletonObject<UserInfo>.Instance.loginTimesData.userPageNum_1) >= page;
                }
            }
        }

        return true;
    }
}
