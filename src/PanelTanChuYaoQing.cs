/*
 * While enabled, btnLing pulses between its normal scale and 1.2x, and a click opens panelYaoQing
 * and hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTanChuYaoQing : APanelUniversalOnEnable
{
    public Button btnLing;

    public override void OnEnable()
    {
        base.OnEnable();
        LeanTween.scale(this.btnLing.GetComponent<RectTransform>(), Vector3.one * 1.2f, 0.18f).setLoopPingPong().setEase(LeanTweenType.easeInOutCirc);
        // The listener is added on every enable and removed in OnDisable, so clicks never pile up
        // duplicate calls.
        this.btnLing.onClick.AddListener(this.OnClickBtnLing);
    }

    public void OnClickBtnLing()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelYaoQing.Show();
        this.Hide();
    }

    public void OnDisable()
    {
        LeanTween.cancel(this.btnLing.GetComponent<RectTransform>());
        // Cancelling the tween leaves whatever scale it had reached, so the scale is reset by
        // hand.
        this.btnLing.transform.localScale = Vector3.one;
        this.btnLing.onClick.RemoveAllListeners();
    }
}
