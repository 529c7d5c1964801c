/*
 * Bottom menu bar that wires navigation buttons to overlay panels, network file lists and a video
 * player. For VipType.超级VIP users, SetBtnDesign and SetVipStyle change the layout: they hide the
 * design and VIP-intro buttons, swap the sprite and effect, and move neighbouring buttons. Section
 * buttons call panelMain.CloseAll before showing their panel, so only one section stays visible.
 * SortOutRightGroup forces the right-hand layout group to rebuild.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelMainMenu : APanelUniversalOnEnable
{
	public Button btnShouYe;
	public Button btnBanGongWenDang;
	public Button btnBeiHun;
	public Button btnQingJianZhiZuo;
	public Button btnFuWu;
	public Button btnSetting;
	public PanelTongZhi panelTongZhi;

	[HideInInspector]
	public Button btnPhone;

	public Button btnJieShaoVip;
	public Button btnJieShaoVipText;

	public Button btnLianXiKeFu;
	public Button btnJiangLi;
	public Button btnGongXiang;
	public Sprite texChaoJi;
	public Sprite texPuTong;

    public Button btnDesign;

	public void Start()
	{
		btnShouYe.onClick.AddListener(OnClickBtnShouYe);
		btnBanGongWenDang.onClick.AddListener(OnClickBtnBanGongWenDang);
		btnBeiHun.onClick.AddListener(OnClickBtnBeiHun);
		btnQingJianZhiZuo.onClick.AddListener(OnClickBtnQingJianZhiZuo);
		btnFuWu.onClick.AddListener(OnClickBtnFuWu);
		btnSetting.onClick.AddListener(OnClickBtnSetting);
		// Only btnLianXiKeFu and btnJieShaoVip are null-checked. Every other button here must be
		// assigned or Start fails.
		if (btnLianXiKeFu)
		{
			btnLianXiKeFu.onClick.AddListener(ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.Show);
		}

		if (btnJieShaoVip)
		{
			btnJieShaoVip.onClick.AddListener(OnClickBtnJieShaoVip);
		}

		btnJiangLi.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelYaoQing.Show);

		btnGongXiang.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelGongXiangZuoPin.Show);

		this.btnDesign.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.OnClickBtnDesign);
    }

	/// <summary>
	/// When the button is hidden, its slot is reused. The sign-in button takes panelTongZhi's
	/// anchors, then panelTongZhi takes the design button's anchors. The sign-in anchors must be
	/// copied first, or they would receive the design button's anchors. Nothing reverses this when
	/// show is true.
	/// </summary>
	public void SetBtnDesign()
    {
		bool show = ASingletonObject<UserInfo>.Instance.vipType != VipType.超级VIP;

		btnDesign.gameObject.SetActive(show);

		if (!show)
		{
			RectTransform btnTrans = btnDesign.GetComponent<RectTransform>();
			RectTransform tongZhiTrans = panelTongZhi.GetComponent<RectTransform>();
			RectTransform panelSignTrans = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.btnQianDao.GetComponent<RectTransform>();

			panelSignTrans.anchorMin = tongZhiTrans.anchorMin;
			panelSignTrans.anchorMax = tongZhiTrans.anchorMax;

			tongZhiTrans.anchorMin = btnTrans.anchorMin;
			tongZhiTrans.anchorMax = btnTrans.anchorMax;
		}
    }

	public void OnClickBtnJieShaoVip()
	{
		// The wait panel is hidden only inside the success callback.
		ASingletonObject<CanvasShow>.Instance.panelWait.OnShow("视频加载中，请稍后......");
		StartCoroutine(NetProbably.Instance.GetAItem("了解VIP", o =>
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelBoFangQi.ShowVideo(PlayVideoMode.播放了解VIP, o.data.url);
			ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
		}));
	}

	public void OnClickBtnSetting()
	{
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.Show();
		// The header text is copied from the button's child Text, so the header always matches the
		// button's caption.
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.panelGeRenZhongXin.panelGeRenZhongXinTitle.text = btnSetting.GetComponentInChildren<Text>().text;
	}

	public void OnClickBtnFuWu()
	{
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.CloseAll();
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelFuWu.Show();
	}

	public void OnClickBtnQingJianZhiZuo()
	{
		Application.OpenURL("http://invite.example/");
	}

	public void OnClickBtnBeiHun()
	{
		// Both file-list buttons call GetUpFileList and differ only in the category key. The
		// result goes to panelFileList.Init.
		StartCoroutine(NetProbably.Instance.GetUpFileList("备婚必备", ASingletonObject<CanvasSpaceOverlay>.Instance.panelFileList.Init));
	}

	public void OnClickBtnBanGongWenDang()
	{
		StartCoroutine(NetProbably.Instance.GetUpFileList("文档办公", ASingletonObject<CanvasSpaceOverlay>.Instance.panelFileList.Init));
	}

	public void OnClickBtnShouYe()
	{
		ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.CloseAll();

		ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.Show();
	}

	//设置成不同会员的菜单按钮样式
	public void SetVipStyle()
	{
		// A super VIP gets effectFactor 0, texChaoJi, and positions (-100,20) and (-180,10).
		// Everyone else gets 1, texPuTong, (-246,20) and (-320,10).
		bool iaSuperVip = ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP;
		this.btnJieShaoVip.gameObject.SetActive(!iaSuperVip);

        this.btnJieShaoVipText.GetComponent<Coffee.UIExtensions.UIEffect>().effectFactor = iaSuperVip ? 0 : 1;
		this.btnJieShaoVipText.GetComponent<Image>().sprite = iaSuperVip ? texChaoJi : texPuTong;

		this.btnLianXiKeFu.GetComponent<RectTransform>().anchoredPosition = iaSuperVip ? new Vector2(-100, 20) : new Vector2(-246, 20);
		this.btnJiangLi.GetComponent<RectTransform>().anchoredPosition = iaSuperVip ? new Vector2(-180, 10) : new Vector2(-320, 10);
	}

	/// <summary>
	/// Must run through StartCoroutine. The group under the child "RightGroup" is switched off for
	/// one frame and back on, which makes it lay out again. A missing child throws.
	/// </summary>
	public IEnumerator SortOutRightGroup()
    {
		UnityEngine.UI.LayoutGroup layoutGroup = this.transform.Find("RightGroup").GetComponent<UnityEngine.UI.LayoutGroup>();
		layoutGroup.enabled = false;

		yield return new WaitForEndOfFrame();

		layoutGroup.enabled = true;

	}
}
