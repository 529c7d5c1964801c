/*
 * Main panel that holds the title, center and menu subpanels and closes the shared overlay panels
 * before another section opens.
 */
using UnityEngine;

public class PanelMain : ShowHideObject
{
	public PanelMainTitle panelMainTitle;
	public PanelMainCenter panelCenter;
	public PanelMainMenu panelMainMenu;

	public void OnClickBtnDesign()
	{
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelPCExperience.Show();
	}

	public void CloseAll()
	{
		this.panelCenter.Hide();

		ASingletonObject<CanvasSpaceOverlay>.Instance.panelFuWu.Hide();
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelVIP.gameObject.SetActive(false);

		// Unity's null test, so a missing panelExperienceDesign is skipped rather than hidden.
		if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelExperienceDesign)
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelExperienceDesign.Hide();
		}

	}
}
