/*
 * Holds the top, left and right design panels; a click on this panel closes the render menu and
 * hides the catalogue list.
 */
using UnityEngine;
using UnityEngine.UI;

//整个设计UI管理器
public class PanelDesign : APanelUniversalOnEnable
{
    public PanelDesignTop panelDesignTop;
    public PanelDesignLeft panelDesignLeft;
    public PanelDesignRight panelDesignRight;

    public void Start()
    {
        GetComponent<Button>().onClick.AddListener((delegate
        {
            panelDesignTop.CloseXuanRanMenu();
            panelDesignLeft.listMuLu.SetActive(false);
            
        }));
    }
}
