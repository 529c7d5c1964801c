/*
 * Singleton holding panel references; OnShenHe hides the wait panel, then hands the callback data
 * to panelLianXiKeFu.
 */
using UnityEngine;
using UnityEngine.UI;

using LitJson;
using XLua;


public class CanvasShow : ASingletonObject<CanvasShow>
{
	public PanelTiShi panelTiShi;
	public PanelWait panelWait;
	public PanelSelect panelSelect;
	public PanelLianXiKeFu panelLianXiKeFu;

    public Texture texLoad;

    public void OnShenHe(OnGetQuDaoErWeiMaDataBack o)
    {
        panelWait.Hide();
        panelLianXiKeFu.OnGetQuDaoErWeiMa(o);

        // Unity's object check skips the title override when no text component is assigned.
        if (panelLianXiKeFu.textTitle)
        {
            panelLianXiKeFu.textTitle.text = "您的专属客服：\t联系客服审核后登陆";
        }
    }
}
