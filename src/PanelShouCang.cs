/*
 * Lists the user's collection spaces for panelKanTu2's current category and builds one
 * OneShouCangItem per space. The text of textTitle picks the mode: one prompt builds items for
 * collecting nowDescriptionOfAProduct, another builds items for moving it, and any other title
 * builds plain browsing items. Adding a space reloads the list through Init. The edit button flips
 * every item's edit state. OnDisable resets the title and the edit label, so the panel next opens
 * in browsing mode with editing off.
 */
using System.Collections.Generic;
using GFramework;
using UnityEngine;
using UnityEngine.UI;

[XLua.Hotfix]
public class PanelShouCang : APanelUniversal
{
    public Text textTitle;
    public Button btnAddZhuanji;
    public Button btnBianJiZhuanji;
    public Transform prefabItemParent;
    public GameObject prefabItem;
    public Button btnKanQuanBuShouCang;
    public DescriptionOfAProduct nowDescriptionOfAProduct;

    public override void OnEnable()
    {
        base.OnEnable();

        // The show-all button appears only in browsing mode, when the title is neither of the two
        // selection prompts.
        btnKanQuanBuShouCang.gameObject.SetActive(textTitle.text != "请选择收藏的位置" &&
            textTitle.text != "请选择移动到的位置");
        btnKanQuanBuShouCang.transform.SetAsFirstSibling();

        CanvasSpaceOverlay.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
        CanvasSpaceOverlay.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
    }

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();

        btnAddZhuanji.onClick.AddListener(OnClickBtnAddZhuanji);
        btnBianJiZhuanji.onClick.AddListener(OnClickBtnBianJiZhuanji);
        btnKanQuanBuShouCang.onClick.AddListener(OnClickBtnKanQuanBuShouCang);
    }

    /// <summary>
    /// 点击看全部收藏
    /// </summary>
    public void OnClickBtnKanQuanBuShouCang()
    {
        // nowKanDeShouCang is set to -2 before the request. The request passes null as its third
        // argument, asks for panelKanTu2's current page and hides this panel in its callback;
        // ShowAllShouCang runs without waiting for it.
        CanvasSpaceOverlay.Instance.panelKanTu2.nowKanDeShouCang = -2;

        StartCoroutine(NetProbably.Instance.GetShouCang(UserInfo.Instance.accessToken,
          CanvasSpaceOverlay.Instance.panelKanTu2.ShouCangDuiYingGuanXi(),
          null,
          CanvasSpaceOverlay.Instance.panelKanTu2.pageManager.AskPage.ToString(),
          CanvasSpaceOverlay.Instance.panelKanTu2.InstantiatedDirectory,
          Hide));

        CanvasSpaceOverlay.Instance.panelKanTu2.ShowAllShouCang(">全部收藏");
    }

    /// <summary>
    /// 点击编辑专辑
    /// </summary>
    public void OnClickBtnBianJiZhuanji()
    {
        // Children without a OneShouCangItem are skipped. The label then flips between its two
        // texts, and OnGetShouCangSpace reads that label to decide whether new items start in edit
        // mode.
        for (int i = 0; i < prefabItemParent.childCount; i++)
        {
            var oneItem = prefabItemParent.GetChild(i).GetComponent<OneShouCangItem>();
            if (oneItem)
            {
                oneItem.OnBianJi();
            }
        }

        btnBianJiZhuanji.GetComponentInChildren<Text>().text =
            btnBianJiZhuanji.GetComponentInChildren<Text>().text == "编辑专辑" ? "编辑完成" : "编辑专辑";
    }

    /// <summary>
    /// 点击添加专辑
    /// </summary>
    public void OnClickBtnAddZhuanji()
    {
        GameObject inputPanel = Instantiate(CanvasSpaceOverlay.Instance.panelInput, CanvasSpaceOverlay.Instance.canvasMatch1);
        var panelInput = inputPanel.GetComponent<PanelInput>();
        // The second callback argument is invoked right after the request starts, not when it
        // finishes. Init is passed as the request's callback, so the list is fetched again.
        panelInput.Show("添加专辑", (s, c) =>
        {
            StartCoroutine(NetProbably.Instance.AddShouCangSpace(UserInfo.Instance.accessToken, CanvasSpaceOverlay.Instance.panelKanTu2.ShouCangDuiYingGuanXi(), s, Init));
            c();
        });
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Show();
        StartCoroutine(NetProbably.Instance.GetShouCangSpace(UserInfo.Instance.accessToken, CanvasSpaceOverlay.Instance.panelKanTu2.ShouCangDuiYingGuanXi(), OnGetShouCangSpace));
    }

    /// <summary>
    /// 当得到收藏空间时
    /// </summary>
    public void OnGetShouCangSpace(List<OneShouCangItemData> items)
    {
        prefabItemParent.DestroyChinds(1);

        // The edit button is hidden when exactly one space comes back. New items start in edit
        // mode whenever the label is not "编辑专辑", so they match the current edit state.
        btnBianJiZhuanji.gameObject.SetActive(items.Count != 1);
        bool isBianji = btnBianJiZhuanji.GetComponentInChildren<Text>().text != "编辑专辑";

        for (int i = 0; i < items.Count; i++)
        {
            int nowI = i;
            if (textTitle.text == "请选择收藏的位置")
            {
                var temp = GetShouCangItem();
                temp.GetComponent<OneShouCangItem>().InitShouCang(nowDescriptionOfAProduct.id.ToString(), isBianji, items[nowI]);
            }
            else if (textTitle.text == "请选择移动到的位置")
            {
                // The space that already holds the product is left out of the move targets, found
                // by comparing user_collect_id with each space id.
                if (nowDescriptionOfAProduct.user_collect_id != items[nowI].id)
                {
                    var temp = GetShouCangItem();
                    temp.GetComponent<OneShouCangItem>().InitMove(nowDescriptionOfAProduct.id.ToString(), nowDescriptionOfAProduct.user_collect_id.ToString(), isBianji, items[nowI]);
                }
            }
            else
            {
                var temp = GetShouCangItem();
                temp.GetComponent<OneShouCangItem>().InitLook(isBianji, items[nowI]);
            }
        }
    }

    /// <summary>
    /// 得到收藏专辑
    /// </summary>
    /// <returns></returns>
    public GameObject GetShouCangItem()
    {
        return Instantiate(prefabItem, prefabItemParent);
    }

    public void OnDisable()
    {
        // Restoring the label ends edit mode. The title falls back to a value that is neither
        // selection prompt, so callers must set the title again for those modes.
        btnBianJiZhuanji.GetComponentInChildren<Text>().text = "编辑专辑";
        textTitle.text = "收藏";
        prefabItemParent.DestroyChinds(1);
        CanvasSpaceOverlay.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
        CanvasSpaceOverlay.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
    }
}
