/*
 * Offers two choices and hides itself after either one. btnBenBi calls
 * panelKanTu2.OnenLocalShangChuanPanel, and btnYunDuan shows panelTiShiOpenVIP.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelSelectShangChuanYunDuan : APanelUniversal
{

    public Button btnBenBi, btnYunDuan;

    public override void Start()
    {
        base.Start();
        btnBenBi.onClick.AddListener(OnClickBtnBenBi);
        btnYunDuan.onClick.AddListener(OnClickBtnYunDuan);
    }

    public void OnClickBtnYunDuan()
    {
        CanvasSpaceOverlay.Instance.panelTiShiOpenVIP.Show();
        Hide();
    }

    public void OnClickBtnBenBi()
    {
        CanvasSpaceOverlay.Instance.panelKanTu2.OnenLocalShangChuanPanel();
        Hide();
    }
}
