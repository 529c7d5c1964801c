/*
 * Fills and shows a message panel with a title and up to two text lines; hiding it also hides the
 * waiting panel and the panelZhiFu panel on the shared overlay canvas.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelZhiFuGouMaiOk : APanelUniversal
{
    public Text textTitle;
    public Text textTiShi;
    public Text textTiShi2;

    public void Init(string title, string tishi, string tishi2)
    {
        Show();
        textTitle.text = title;
        textTiShi.text = tishi;
        // The second text field may be left unassigned, so it is written only when present.
        if (textTiShi2)
        {
            textTiShi2.text = tishi2;
        }
    }

    public override void Hide()
    {
        base.Hide();

        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuWaitToZhiFu.Hide();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.Hide();
    }
}
