using UnityEngine;
using UnityEngine.UI;

public class PanelWait : APanelUniversalOnEnable
{
    public Text text;

    public void OnShow(string str)
    {
        Show();
        text.text = str;
    }
    public void OnDisable()
    {
        text.text = string.Empty;
    }
}
