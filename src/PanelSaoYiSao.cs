/*
 * While the panel is enabled, saoHeng tweens to y -620 over 4 seconds and back in an endless loop.
 * Disabling the panel cancels that tween by id and puts the bar back at (0, -80).
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PanelSaoYiSao : APanelUniversal {

    // 扫描横
    public RectTransform saoHeng;

    // 动画
    public LTDescr lTDescr;

    public override void OnEnable()
    {
        base.OnEnable();
        lTDescr = LeanTween.moveY(saoHeng, -620, 4).setLoopPingPong();
    }

    public void OnDisable()
    {
        LeanTween.cancel(lTDescr.id);
        saoHeng.anchoredPosition = new Vector2(0, -80);
    }
}
