/*
 * Shows one or two coupon slots filled from a coupon list, and on hiding moves the user on to the
 * next purchase step. That step either selects togNianHuiYuan after a download-URL fetch or opens
 * the VIP view, chosen by the current product name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class PanelZhiFuLingQuOk : APanelUniversal
{
    public GameObject youHuiQuan2;
    public Text youHuiQuanName1;
    public Text youHuiQuanName2;
    public Text youHuiQuanMoney1;
    public Text youHuiQuanMoney2;
    public void Init(OnGetYouHuiQuanListDataBack youHuis)
    {
        Show();

        // data must hold at least one entry because index 0 is read unconditionally; the second
        // slot appears only with two or more entries.
        bool huan = youHuis.data.Count > 1;
        youHuiQuan2.SetActive(huan);
        youHuiQuanName1.text = "包月券";
        youHuiQuanName2.text = "包年券";
        youHuiQuanMoney1.text = youHuis.data[0].money + "元";
        if (huan)
        {
            youHuiQuanMoney2.text = youHuis.data[1].money + "元";
        }
    }
    public void SelectNianHuiYuan()
    {
        // The branch depends only on whether the name text in panelZhiFuBegin contains the 《 mark.
        if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuBegin.textName.text.Contains("《"))
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.GetDownUrl(() =>
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuBegin.togNianHuiYuan.isOn = true;
                // Setting isOn to a value it already has fires no event, so the change handler is
                // invoked directly to make sure its listeners run.
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuBegin.togNianHuiYuan.onValueChanged.Invoke(true);
            });
        }
        else
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.ShowOpenVip();
        }
    }
    public override void Hide()
    {
        base.Hide();
        SelectNianHuiYuan();
    }
}
