/*
 * Builds a filter panel of chips in four category rows and sends the chosen filters as a search.
 * Init fills the rows from a catalog. Tapping a chip moves it into groupIsXuanZe and renames it
 * after its home row, which is how OnClickBtnOk tells the categories apart. OnClickBtnOk asks for
 * page one, either from panelKanTu2's local data or from the network, and records the choice in
 * nowShaiXuan. OnOk resets the label on panelKanTu2's filter button and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GFramework;

[XLua.Hotfix]
public class PanelShaiXuan : APanelUniversal
{
    public GameObject prefabShaiXuan;
    public Transform groupIsXuanZe;
    public Transform groupYanSe;
    public Transform groupFengGe;
    public Transform groupHuanJing;
    public Transform groupZhiXing;
    public Button btnOk;
    /// <summary>
    /// Last applied filter, written in place by OnClickBtnOk; a category the user left unselected
    /// is stored as null.
    /// </summary>
    public OneShaiXuan nowShaiXuan;
    public GameObject zhiXingTuanDui;

    public override void OnEnable()
    {
        base.OnEnable();
        CanvasSpaceOverlay.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
        // This row is offered only when panelKanTu2 is in isBenDi mode and is browsing the library
        // whose name is compared here.
        zhiXingTuanDui.SetActive(CanvasSpaceOverlay.Instance.panelKanTu2.isBenDi && CanvasSpaceOverlay.Instance.panelKanTu2.nowKanDe == "婚礼视频库");
    }

    // 筛选面板
    public override void Start()
    {
        base.Start();

        btnOk.onClick.AddListener(OnClickBtnOk);
    }

    /// <summary>
    /// 确定搜索
    /// </summary>
    public void OnClickBtnOk()
    {
        if (groupIsXuanZe.childCount == 0)
        {
            CanvasShow.Instance.panelTiShi.TiShi("您没有筛选任何分类");
            return;
        }

        string nowSearchColor = null;
        string nowSearchStyle = null;
        string nowSearchHuanjing = null;
        string nowSearchZhiXing = null;

        // Each selected chip carries its home row's name (see InitLei), and its Text holds the
        // filter value. InitLei lets only one chip per row into the selection, so each variable is
        // set at most once.
        for (int i = 0; i < groupIsXuanZe.childCount; i++)
        {
            if (groupIsXuanZe.GetChild(i).name == groupYanSe.name)
            {
                nowSearchColor = groupIsXuanZe.GetChild(i).GetComponentInChildren<Text>().text;
            }
            if (groupIsXuanZe.GetChild(i).name == groupFengGe.name)
            {
                nowSearchStyle = groupIsXuanZe.GetChild(i).GetComponentInChildren<Text>().text;
            }
            if (groupIsXuanZe.GetChild(i).name == groupHuanJing.name)
            {
                nowSearchHuanjing = groupIsXuanZe.GetChild(i).GetComponentInChildren<Text>().text;
            }
            if (groupIsXuanZe.GetChild(i).name == groupZhiXing.name)
            {
                nowSearchZhiXing = groupIsXuanZe.GetChild(i).GetComponentInChildren<Text>().text;
            }
        }

        if (CanvasSpaceOverlay.Instance.panelKanTu2.isBenDi)
        {
            CanvasSpaceOverlay.Instance.panelKanTu2.GetShangChuanBenDi("1", nowSearchColor, nowSearchStyle, nowSearchHuanjing, OnOk, nowSearchZhiXing);
        }
        else
        {
            // The network search also sends the trimmed main search box text. Its featured flag is
            // null when btnJingXuan reads "最新" and "1" otherwise.
            StartCoroutine(NetProbably.Instance.GetShouYeChanPinLieBiao(UserInfo.Instance.accessToken,
                CanvasSpaceOverlay.Instance.panelKanTu2.nowKanDe,
                CanvasSpaceOverlay.Instance.panelKanTu2.InstantiatedDirectory,
                "1", nowSearchColor, nowSearchStyle, nowSearchHuanjing, null,
                CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.inputSouSuo.text.Trim(),
                CanvasSpaceOverlay.Instance.panelKanTu2.btnJingXuan.GetComponentInChildren<Text>().text == "最新" ? null : "1",
                OnOk, null, null, nowSearchZhiXing));
        }

        // The filter is recorded as soon as the request starts, not in OnOk, so it is stored
        // before any results arrive.
        nowShaiXuan.color = nowSearchColor;
        nowShaiXuan.style = nowSearchStyle;
        nowShaiXuan.huanJing = nowSearchHuanjing;
        nowShaiXuan.zhiXing = nowSearchZhiXing;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="catalog"></param>
    public void Init(OnePageCatalog catalog)
    {
        Show();

        InitLei(groupYanSe, catalog.color, catalog.color2);
        InitLei(groupFengGe, catalog.style);
        InitLei(groupHuanJing, catalog.protuct_sur);
        InitLei(groupZhiXing, catalog.Product_people);
    }

    /// <summary>
    /// 确定
    /// </summary>
    public void OnOk()
    {
        CanvasSpaceOverlay.Instance.panelKanTu2.btnShaiXuan.GetComponentInChildren<Text>().text = "全部";

        Hide();
    }

    /// <summary>
    /// 初始化某种类型
    /// </summary>
    /// <param name="group"></param>
    /// <param name="strs"></param>
    public void InitLei(Transform group, List<string> strs, Dictionary<string, string> strCols = null)
    {
        for (int i = 0; i < strs.Count; i++)
        {
            GameObject temp = Instantiate(prefabShaiXuan, group);
            if (strCols != null)
            {
                // Every string in strs must be a key of strCols, or the indexer throws. The value
                // is comma separated: first the chip colour, then an optional text colour. An
                // entry that fails to parse keeps the prefab colour, so "#FF0000,#FFFFFF" gives a
                // red chip with white text.
                string value = strCols[strs[i]];
                string[] cols = value.Split(',');
                if (ColorUtility.TryParseHtmlString(cols[0], out var color))
                {
                    temp.GetComponent<Image>().color = color;
                }
                if (cols.Length > 1 && ColorUtility.TryParseHtmlString(cols[1], out var txtCol))
                {
                    temp.GetComponentInChildren<Text>().color = txtCol;
                }
            }

            temp.GetComponentInChildren<Text>().text = strs[i];

            Transform btnX = temp.transform.Find("BtnX");
            // The chip and its BtnX share this one toggle. Because temp, group and btnX are
            // declared inside the loop, each chip's closure gets its own copies.
            UnityEngine.Events.UnityAction action = delegate
            {
                if (temp.transform.parent == groupIsXuanZe)
                {
                    // Deselecting: SetParent appends the chip to the end of its home row, and the
                    // rename stops OnClickBtnOk from matching it.
                    temp.transform.SetParent(group);
                    temp.name = "OneShaiXuan";
                    btnX.gameObject.SetActive(false);
                }
                else
                {
                    // If this row already has a selected chip, that chip blinks by ping-ponging
                    // its alpha between 1 and 0, a prompt is shown, and the tapped chip stays
                    // where it is.
                    for (int j = 0; j < groupIsXuanZe.childCount; j++)
                    {
                        if (groupIsXuanZe.GetChild(j).name == group.name)
                        {
                            RoundedImage img = groupIsXuanZe.GetChild(j).GetComponent<RoundedImage>();
                            var colar = img.color;
                            LeanTween.value(1, 0, 0.1f).setLoopPingPong(3).setOnUpdate((float f) =>
                            {
                                colar.a = f;
                                img.color = colar;
                            });
                            CanvasShow.Instance.panelTiShi.TiShi("您已经筛选此分类！");
                            return;
                        }
                    }
                    temp.transform.SetParent(groupIsXuanZe);
                    temp.name = group.name;
                    btnX.gameObject.SetActive(true);
                }
            };
            btnX.GetComponent<Button>().onClick.AddListener(action);
            temp.GetComponent<Button>().onClick.AddListener(action);
        }

        // Each line holds eight chips, so this is the ceiling of Count / 8. The height is 40 per
        // line plus 20 between lines, so 17 strings give 3 lines and 3*40 + 2*20 = 160.
        int lineCount = strs.Count % 8 == 0 ? strs.Count / 8 : (strs.Count / 8) + 1;

        var rect = group.parent as RectTransform;
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, lineCount * 40 + (lineCount - 1) * 20);
    }

    public void OnDisable()
    {
        // Init only ever adds chips, so each row is passed to DestroyChinds when the panel closes.
        groupIsXuanZe.DestroyChinds(0);
        groupYanSe.DestroyChinds(0);
        groupFengGe.DestroyChinds(0);
        groupHuanJing.DestroyChinds(0);
        groupZhiXing.DestroyChinds(0);
        CanvasSpaceOverlay.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
    }
}

/// <summary>
/// Holds one filter value per category row; null means that category is not filtered.
/// </summary>
[System.Serializable]
public struct OneShaiXuan
{
    /// <summary>
    /// 颜色
    /// </summary>
    public string color;
    /// <summary>
    /// 风格
    /// </summary>
    public string style;
    /// <summary>
    /// 环境
    /// </summary>
    public string huanJing;
    /// <summary>
    /// 执行
    /// </summary>
    public string zhiXing;

    public void Reset()
    {
        color = style = huanJing = zhiXing = null;
    }
}
