using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class PanelDownImageOrVideo : APanelUniversalOnEnable
{
    public Text text;
    public Slider slider;
    public override void OnEnable()
    {
        base.OnEnable();
        // The same call is made on show and on hide for both viewer panels.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
    }
    public void ResetValue()
    {
        text.text = string.Empty;
        slider.value = 0;
    }
    public void OnDisable()
    {
        // The progress text and slider are reset one second after hiding rather than at once.
        Invoke("ResetValue",1);
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
    }
}
