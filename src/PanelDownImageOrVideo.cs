/*
 * Shows download progress: callers set allValue, then raise oneOKValue as each item finishes, and
 * the panel hides itself once the count reaches the total. Enabling and disabling both call
 * SetSlideLeftAndRightToTurnPages on panelKanTu2 and panelKanTu3.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class PanelDownImageOrVideo : APanelUniversalOnEnable
{
    public Text text;
    public Slider slider;
    /// <summary>
    /// 要下载的总个数
    /// </summary>
    public int allValue;
    private int oneOK;
    /// <summary>
    /// 已完成的个数：更新进度条，全部完成后隐藏
    /// </summary>
    public int oneOKValue
    {
        get { return oneOK; }
        set
        {
            oneOK = value;
            // With allValue 4 and value 1 the slider reads 0.25, and a total of 0 shows a full bar
            // instead of dividing by zero.
            slider.value = allValue == 0 ? 1 : (float)value / allValue;
            // Reaching or passing the total hides the panel, so with allValue 0 the first
            // assignment hides it.
            if (value >= allValue)
            {
                Hide();
            }
        }
    }
    public override void OnEnable()
    {
        base.OnEnable();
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
        // The method is looked up by its name string, so renaming ResetValue would silently stop
        // the reset.
        Invoke("ResetValue",1);
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
    }
}
