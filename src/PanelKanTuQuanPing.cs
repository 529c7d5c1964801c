/*
 * Each time it is enabled, this panel styles and fills its watermark text; Hide passes false to
 * panelKanTu3.OnQuanPing instead of closing the panel itself.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class PanelKanTuQuanPing : APanelUniversal
{
    public RectTransform content;

    public DisplayUGUI display;

    public float zoomMax;

    public Vector3 zoomSpeed;

    public Text shuiYin;

    public override void OnEnable()
    {
        base.OnEnable();
        ASingletonObject<ShuiYinStyleManager>.Instance.SetShuiYinStyle(shuiYin.GetComponentInParent<Image>(), shuiYin);
        // Read on every enable, so the watermark shows the main title's current company text.
        shuiYin.text = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.textGongSiXinXi.text;
    }

    public override void Hide()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.OnQuanPing(false);
    }
}
