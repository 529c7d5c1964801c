/*
 * Drives the right design panel. Start binds the screen-size button to panelFenBianLv on the
 * overlay canvas and the hide button to OnClickBtnYinCang, which toggles panelContent and moves,
 * relabels and rotates the button to match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using RenderHeads.Media.AVProVideo;
using TMPro;

public class PanelDesignRight : APanelUniversalOnEnable
{
    public GameObject panelContent;
    public Button btnPingMuChiCun;
    public Button btnYinCang;

    // Use this for initialization
    void Start()
    {
        btnPingMuChiCun.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelFenBianLv.Show);
        btnYinCang.onClick.AddListener(OnClickBtnYinCang);
    }

    /// <summary>
    /// The branch is chosen by panelContent.activeSelf. When the content is visible, the button
    /// goes to anchored position zero, its icon turns to -90 degrees and the content is hidden.
    /// Otherwise the button moves to x = -346 with y kept, its icon turns to 90 and the content is
    /// shown.
    /// </summary>
    public void OnClickBtnYinCang()
    {
        var rect = btnYinCang.GetComponent<RectTransform>();
        if (panelContent.activeSelf)
        {
            rect.anchoredPosition = Vector2.zero;
            btnYinCang.GetComponentInChildren<TextMeshProUGUI>().text = "展开";
            btnYinCang.GetComponentInChildren<DisplayUGUI>().transform.eulerAngles = new Vector3(0, 0, -90);
            panelContent.SetActive(false);
        }
        else
        {
            rect.anchoredPosition = new Vector2(-346, rect.anchoredPosition.y);
            btnYinCang.GetComponentInChildren<TextMeshProUGUI>().text = "隐藏";
            btnYinCang.GetComponentInChildren<DisplayUGUI>().transform.eulerAngles = new Vector3(0, 0, 90);
            panelContent.SetActive(true);
        }
    }
}
