/*
 * Fills a resolution dropdown on enable and applies the chosen entry through DiversionRate. The
 * first option is always "全屏" (full screen), followed by listed sizes that fit the monitor width.
 * The current windowed size is preselected. After a change, the personal-centre resolution text is
 * refreshed if that panel is open, and UI drag objects are reset. OnDisable clears everything so
 * the next enable starts fresh.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;



public class PanelFenBianLv : APanelUniversal
{
    public Dropdown dropFenBianLv;
    /// <summary>
    /// Entries are ordered from widest to narrowest and must stay in "WIDTHxHEIGHT" form, because
    /// they are split on 'x' and parsed as integers.
    /// </summary>
    public List<string> listResolution = new List<string>()
    {
       "8320x4680","8000x4500","7680x4320","7360x4140","7040x3960","6720x3780","6400x3600","6080x3420",
        "5760x3240","5440x3060","5120x2880","4800x2700","4480x2520","4160x2340","3840x2160","3520x1980",
        "3200x1800","2880x1620","2560x1440","2240x1260","1920x1080","1600x900","1366x768","1280x720",
        "1024x576","960x540","720x405"
    };
    public override void OnEnable()
    {
        base.OnEnable();
        List<string> options = new List<string>() { "全屏" };
        for (int i = 0; i < listResolution.Count; i++)
        {
            string[] sp = listResolution[i].Split('x');
            Resolution r = Screen.currentResolution;
            // The check runs before each add, so at most five sizes join "全屏"; on a monitor 1920
            // wide they are 1920x1080, 1600x900, 1366x768, 1280x720 and 1024x576.
            if (r.width >= int.Parse(sp[0]) && options.Count <= 5)
            {
                options.Add(listResolution[i]);
            }
        }
        dropFenBianLv.AddOptions(options);
        int nowValue = 0;
        // The search starts at 1 to skip "全屏". In full-screen mode nothing matches, so index 0
        // stays selected.
        for (int i = 1; i < options.Count; i++)
        {
            string[] sps = options[i].Split('x');
            if (int.Parse(sps[0]) == Screen.width && int.Parse(sps[1]) == Screen.height && !Screen.fullScreen)
            {
                nowValue = i;
                break;
            }
        }
        // Setting the value before the listener is added keeps this initial selection from
        // changing the resolution.
        dropFenBianLv.value = nowValue;
        dropFenBianLv.onValueChanged.AddListener((i) =>
        {
            string value = dropFenBianLv.options[i].text;
            switch (value)
            {
                case "全屏":
                    ASingletonObject<DiversionRate>.Instance.SetQuanPing();
                    break;
                default:
                    string[] attr = value.Split('x');
                    ASingletonObject<DiversionRate>.Instance.Set(int.Parse(attr[0]), int.Parse(attr[1]), false);
                    break;
            }
            if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.gameObject.activeSelf)
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.StartCoroutine(ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.panelGeRenZhongXin.WaitForSetFenBianLvText());   
            }
            ASingletonObject<CanvasSpaceOverlay>.Instance.StartCoroutine(ASingletonObject<CanvasSpaceOverlay>.Instance.ResetUiDragObject());
        });
    }
    public void OnDisable()
    {
        // Listeners are removed first so resetting the value to 0 does not switch to full screen,
        // and options are cleared so the next OnEnable does not duplicate them.
        dropFenBianLv.onValueChanged.RemoveAllListeners();
        dropFenBianLv.value = 0;
        dropFenBianLv.ClearOptions();
    }
}
