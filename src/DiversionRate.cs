/*
 * Keeps a window resolution and fullscreen flag, restores them from PlayerPrefs as JSON on Awake,
 * and switches screen orientation and the CanvasShow scaler's width/height match between portrait
 * and landscape. Set is the one path that applies and saves a resolution. SetQuanPing feeds it the
 * monitor's current resolution with fullscreen on.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class DiversionRate : ASingletonObject<DiversionRate>
{
    public const string PlayerPrefsKey = "FenBianLvData";

    public OneDiversionRate fenBianLvData;
    public OneDiversionRate fenBianLvDataAltEnter;

    public void Awake()
    {
        if (PlayerPrefs.HasKey(PlayerPrefsKey))
        {
            fenBianLvData = JsonMapper.ToObject<OneDiversionRate>(PlayerPrefs.GetString(PlayerPrefsKey));
            Set(fenBianLvData.width, fenBianLvData.height, fenBianLvData.fullscreen);
        }
    }

    public void Set(int width, int height, bool fullscreen)
    {
        fenBianLvData.width = width;
        fenBianLvData.height = height;
        fenBianLvData.fullscreen = fullscreen;
        // Applying and saving happen only when the request differs from the current screen, so a
        // matching request leaves PlayerPrefs untouched, though the fields above are still
        // updated.
        if (Screen.width != fenBianLvData.width || Screen.height != fenBianLvData.height || Screen.fullScreen != fenBianLvData.fullscreen)
        {
            //强制窗口分辨率
            Screen.SetResolution(fenBianLvData.width, fenBianLvData.height, fenBianLvData.fullscreen);
            Debug.Log(string.Format("分辨率：{0}x{1}x{2}", fenBianLvData.width, fenBianLvData.height, fenBianLvData.fullscreen));

            PlayerPrefs.SetString(PlayerPrefsKey, JsonMapper.ToJson(fenBianLvData));
        }
    }
    public void SetQuanPing()
    {
        Resolution resolution = Screen.currentResolution;
        Set(resolution.width, resolution.height, true);
    }

    public bool IsLoadHorizontalOnMobile
    {
        get
        {
            // Compares against 16:9. A 1920x1080 screen gives about 1.7778, which is not below the
            // threshold, so the result is false; 1024x768 gives 1.333, so it is true.
            return (float)Screen.width/(float)Screen.height < 1.777777f;
        }
    }
    public void OnSetShuPing()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        CanvasShow.Instance.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f;
    }
    public void OnSetHengPing()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        // Unlike OnSetShuPing, this tolerates CanvasShow being absent and then only changes
        // orientation.
        if (CanvasShow.Instance)
        {
            CanvasShow.Instance.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
    }
}
