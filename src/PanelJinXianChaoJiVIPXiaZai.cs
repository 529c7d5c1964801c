/*
 * Runs the membership prompt panel, whose one button opens the contact-service panel on
 * CanvasShow.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 开通会员界面
/// </summary>
public class PanelJinXianChaoJiVIPXiaZai : APanelUniversal
{
     public Button btnOpenVip;

    public override void Start()
    {
		base.Start();
		btnOpenVip.onClick.AddListener(ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.Show);
	}
}
