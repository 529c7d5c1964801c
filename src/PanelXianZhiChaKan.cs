using UnityEngine;
using UnityEngine.UI;

/// <summary> 限制查看提示：免费流量将用完或已用完 </summary>
public class PanelXianZhiChaKan : APanelUniversal
{
    public Text textTiShi;

    public void Init(string msg)
    {
        // The text is set before Show, so the panel never appears with an old message.
        textTiShi.text = msg;
        Show();
    }
}
