/*
 * A loading panel with a progress bar that copies the slider value into a percentage label. It
 * shows the ButtomParticle singleton when enabled and hides it when disabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelLoad3DShow2 : APanelUniversalOnEnable
{
    /// <summary>
    /// 滑动条
    /// </summary>
    public Slider sliLoad;
    /// <summary>
    /// 加载的文字
    /// </summary>
    public Text textLoading;
    public override void OnEnable()
    {
        base.OnEnable();
        ASingletonObject<ButtomParticle>.Instance.Show();
    }
    // Start is called before the first frame update
    public void Start()
    {
        sliLoad.onValueChanged.AddListener((float f) =>
        {
            // The cast truncates, so 0.999 shows 99% and only 1 shows 100%.
            textLoading.text = (int)(f * 100) + "%";
        });
    }
    public void OnDisable()
    {
        if (ASingletonObject<ButtomParticle>.Instance)
        {
            ASingletonObject<ButtomParticle>.Instance.Hide();
        }
    }
}
