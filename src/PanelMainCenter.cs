/*
 * Center grid of four section buttons. Each button opens the shared panelKanTu2 with a fixed
 * server section key. The SetBtn methods fill a button's image from a downloaded URL and its two
 * captions from a comma-split title. GetBanKuanName and GetServerName map between those server
 * keys and the captions currently shown. The reverse lookup depends on the captions set by the
 * SetBtn calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelMainCenter : ShowHideObject
{
	public Button btnHunLiZhanShi;
	public Button btnHunLiZuoPin;
	public Button btnHunLiShiPin;
	public Button btnHunLiSheJi;
	public Text hunLiZhanShiName;
	public Text hunLiZhanShiNameEN;
	public Text hunLiZuoPinName;
	public Text hunLiZuoPinNameEN;
	public Text hunLiShiPinName;
	public Text hunLiShiPinNameEN;
	public Text hunLiSheJiName;
	public Text hunLiSheJiNameEN;

    public Button btnDesign;

    public void Start()
    {
		// The four listeners differ only in the key passed to Init, which is the same key set that
		// GetBanKuanName accepts.
		btnHunLiZhanShi.onClick.AddListener(() =>
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Show();
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init("3D虚拟婚礼展示");
		});

		btnHunLiZuoPin.onClick.AddListener(() =>
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Show();
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init("婚礼作品图库");
		});

		btnHunLiShiPin.onClick.AddListener(() =>
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Show();
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init("婚礼视频库");
		});

		btnHunLiSheJi.onClick.AddListener(() =>
		{
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Show();
			ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init("婚礼设计图库");
		});

        // btnDesign is optional, so it is wired only when assigned.
        if (btnDesign)
        {
			this.btnDesign.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.OnClickBtnDesign);
        }
	}

	public void SetBtnDesign()
    {
		if (this.btnDesign)
		{
			// Hidden for VipType.超级VIP users and shown to all others.
			this.btnDesign.gameObject.SetActive(ASingletonObject<UserInfo>.Instance.vipType != VipType.超级VIP);
		}

    }

	/// <summary>
	/// The image goes into the DisplayUGUI on the button's target graphic. The title must hold at
	/// least one comma: for "Alpha,Beta", the name shows "Alpha" and the EN field shows "Beta".
	/// Text after a second comma is dropped.
	/// </summary>
	public void SetBtnHunLiZhanShi(OnGetAItemDataBack ogadb)
	{
		StartCoroutine(DownFileManager.Instance.DownloadImage(btnHunLiZhanShi.targetGraphic.GetComponent<RenderHeads.Media.AVProVideo.DisplayUGUI>(), ogadb.data.url));
		string[] strs = ogadb.data.title.Split(',');
		hunLiZhanShiName.text = strs[0];
		hunLiZhanShiNameEN.text = strs[1];
	}

	public void SetBtnHunLiZuoPin(OnGetAItemDataBack ogadb)
	{
		StartCoroutine(DownFileManager.Instance.DownloadImage(btnHunLiZuoPin.targetGraphic.GetComponent<RenderHeads.Media.AVProVideo.DisplayUGUI>(), ogadb.data.url));
		string[] strs = ogadb.data.title.Split(',');
		hunLiZuoPinName.text = strs[0];
		hunLiZuoPinNameEN.text = strs[1];
	}

	public void SetBtnHunLiShiPin(OnGetAItemDataBack ogadb)
	{
		StartCoroutine(DownFileManager.Instance.DownloadImage(btnHunLiShiPin.targetGraphic.GetComponent<RenderHeads.Media.AVProVideo.DisplayUGUI>(), ogadb.data.url));
		string[] strs = ogadb.data.title.Split(',');
		hunLiShiPinName.text = strs[0];
		hunLiShiPinNameEN.text = strs[1];
	}

	public void SetBtnHunLiSheJi(OnGetAItemDataBack ogadb)
	{
		StartCoroutine(DownFileManager.Instance.DownloadImage(btnHunLiSheJi.targetGraphic.GetComponent<RenderHeads.Media.AVProVideo.DisplayUGUI>(), ogadb.data.url));
		string[] strs = ogadb.data.title.Split(',');
		hunLiSheJiName.text = strs[0];
		hunLiSheJiNameEN.text = strs[1];
	}

	/// <summary>
	/// A null or empty key gives the fixed search label. An unknown key logs an error and returns
	/// null.
	/// </summary>
	public string GetBanKuanName(string n)
	{

		switch (n)
		{
			case "3D虚拟婚礼展示":
				return hunLiZhanShiName.text;
			case "婚礼作品图库":
				return hunLiZuoPinName.text;
			case "婚礼视频库":
				return hunLiShiPinName.text;
			case "婚礼设计图库":
				return hunLiSheJiName.text;
			case null:
			case "":
				return "搜索";
			default:
				Debug.LogError(n + "!!!!!!!!!");
				return null;
		}
	}

	/// <summary>
	/// Compares against the live caption text, so it matches only after the SetBtn methods have
	/// filled the captions. If two captions are equal, the earlier check wins.
	/// </summary>
	public string GetServerName(string n)
	{

		if (n == hunLiZhanShiName.text)
		{
			return "3D虚拟婚礼展示";
		}

		if (n == hunLiZuoPinName.text)
		{
			return "婚礼作品图库";
		}

		if (n == hunLiShiPinName.text)
		{
			return "婚礼视频库";
		}

		if (n == hunLiSheJiName.text)
		{
			return "婚礼设计图库";
		}

		Debug.LogError(n + "!!!!!!!!!");
		return null;
	}

}
