/*
 * Hosts the payment-flow sub-panels and hands setup to panelZhiFuBegin. ShowOpenVip hides the
 * personal-centre panel before starting the membership flow, while Init starts a payment for given
 * product data. Enabling calls OnSetShuPing; disabling resets openType and calls OnSetHengPing.
 */
using UnityEngine;

public class PanelZhiFu : APanelUniversal
{
    public OnPanelOpenVipOpwnType openType ;

    public PanelZhiFuBegin panelZhiFuBegin;
    public PanelZhiFuLingQuOk panelZhiFuLingQuOk;
    public PanelZhiFuWaitToZhiFu panelZhiFuWaitToZhiFu;
    public PanelZhiFuGouMaiOk panelZhiFuGouMaiOk;
    public PanelZhiFuGouMaiOk panelZhiFuGouMaiOkMoblie;
    public PanelZhiFuKaiTongBiDu panelZhiFuKaiTongBiDu;

	public override void OnEnable ()
	{
	    base.OnEnable();

        ASingletonObject<DiversionRate>.Instance.OnSetShuPing();

    }

    public void ShowOpenVip()
    {

        ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.Hide();
        this.Show();
        this.panelZhiFuBegin.InitOpenVip();

    }

    public void Init(OneChanPinZhiFuData fuData, System.Action action )
    {
        Show();

        // Without a caller action, the default turns on the direct-payment toggle and fires its
        // change event by hand, so its listeners run even if the toggle was already on.
        if (action == null)
        {
            action = () =>
            {
                panelZhiFuBegin.togZhiJieZhiFu.isOn = true;
                panelZhiFuBegin.togZhiJieZhiFu.onValueChanged.Invoke(true);
            };
        }

        panelZhiFuBegin.Init(fuData, action);

    }

    public void OnDisable()
    {
        openType = OnPanelOpenVipOpwnType.None;

        ASingletonObject<DiversionRate>.Instance.OnSetHengPing();

    }
}
