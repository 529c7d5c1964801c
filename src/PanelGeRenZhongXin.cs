/*
 * Runs the personal-center panel: each time it is enabled it fills the company name, company
 * phone, password and screen-size texts, and on disable it clears them again. Start wires the
 * buttons once. Some buttons show another panel and hide the settings panel. Others slide this
 * panel out to x -721 and slide a sub-panel in to x 0. Password and phone edits open a new
 * PanelInput whose OK button hands the typed text and a close callback to OnXiuGaiMiMa or
 * OnXiuGaiGongSiDianHua. Those methods check the text, start a NetProbably coroutine, and in its
 * callback update the screen and close the input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System;

/// <summary>
/// 个人中心界面
/// </summary>
public class PanelGeRenZhongXin : APanelUniversalOnEnable
{
    public Text textGongSiMingCheng;
    public Button btnGongSiMingCheng;
    public Text textGongSiDianHua;
    public Button btnGongSiDianHua;
    public InputField inputMiMa; //修改密码
    public Button btnChangeMiMa;
    public Button btnIdeaBack; //意见反馈
    public Button btnVIP;
    public Button btnShuJvGuanLi; //数据管理
    public Text panelGeRenZhongXinTitle; //标题
    public Button btnXiaoFeiJiLu; //消费记录
    public Button btnXiaZaiJiLu; //下载记录
    public Button btnChangeFenBianLv; //分辨率改变
    public Text textFenBianLv; //分辨率文本
    public Button btnQianDao;//签到 
    public Text textQianDao; //签到文本
    public Button btnYongHuXieYi; //用户协议
    public Button btnYinSiShengMing; //隐私声明

    public override void OnEnable()
    {
		base.OnEnable();
		// The name is copied from the text the main title currently shows.
		textGongSiMingCheng.text = CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.textGongSiXinXi.text;
		textGongSiDianHua.text = CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.GetInputGongSiDianHua();
		// OnXiuGaiMiMa later compares new input against this text to spot an unchanged password.
		inputMiMa.text = UserInfo.Instance.psd;
		// The size text is written only after one WaitForFixedUpdate has passed.
		StartCoroutine(WaitForSetFenBianLvText());
    }

    public void Start()
    {
		// The button is hidden, but its listener is still added below.
		btnXiaZaiJiLu.gameObject.SetActive(false);
		btnGongSiMingCheng.onClick.AddListener(OnClickBtnGongSiMingCheng);
		btnGongSiDianHua.onClick.AddListener(OnClickBtnGongSiDianHua);
		btnChangeMiMa.onClick.AddListener(OnClickBtnChangeMiMa);
		btnIdeaBack.onClick.AddListener(OnClickBtnIdeaBack);
		btnVIP.onClick.AddListener(OnClickBtnVIP);
		// A method group binds to the panel instance that exists when Start runs; replacing that
		// panel later does not rebind the button.
		btnShuJvGuanLi.onClick.AddListener(CanvasSpaceOverlay.Instance.panelShuJvGuanLi.Show);
		btnXiaoFeiJiLu.onClick.AddListener(OnClickBtnXiaoFeiJiLu);
		btnXiaZaiJiLu.onClick.AddListener(OnClickBtnXiaZaiJiLu);
		btnChangeFenBianLv.onClick.AddListener(CanvasSpaceOverlay.Instance.panelFenBianLv.Show);
		btnQianDao.onClick.AddListener(OnClickBtnQianDao);
		// Unity's bool test skips unassigned buttons, so the panel still works without them.
		if (btnYongHuXieYi)
		{
			btnYongHuXieYi.onClick.AddListener(OnClickBtnYongHuXieYi);
		}
		if (btnYinSiShengMing)
		{
			btnYinSiShengMing.onClick.AddListener(OnClickBtnYinSiShengMing);
		}
	}

	public void OnClickBtnYongHuXieYi()
	{
		// Opens a fixed document address with the platform's URL handler.
		Application.OpenURL("http://backend.example/%E7%94%A8%E6%88%B7%E5%8D%8F%E8%AE%AE.txt");
	}

	public void OnClickBtnYinSiShengMing()
	{
		Application.OpenURL("http://backend.example/%E9%9A%90%E7%A7%81%E6%94%BF%E7%AD%96.txt");
	}

	public void OnClickBtnQianDao()
	{
		CanvasSpaceOverlay.Instance.panelQianDao.Show();
		CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.Hide();
	}

	public void OnClickBtnXiaZaiJiLu()
    {
		// Both record buttons share one sub-panel, and only this title differs before
		// OnChongZhiXiaZaiOpen runs.
		CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.panelXiaZaiJiLuOrChongZhiXiaoFei.textTitle.text = "下载记录";
		OnChongZhiXiaZaiOpen();
	}

	public void OnClickBtnXiaoFeiJiLu()
	{
		CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.panelXiaZaiJiLuOrChongZhiXiaoFei.textTitle.text = "消费记录";
		OnChongZhiXiaZaiOpen();
	}

	public void OnClickBtnIdeaBack() //意见反馈
    {
		// This panel slides out first, then the feedback panel is shown and tweened to x 0 over
		// 0.5 seconds.
		MoveOut();
		CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.panelIderBack.Show();
		LeanTween.moveX(CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.panelIderBack.GetComponent<RectTransform>(), 0f, 0.5f).setEase(LeanTweenType.linear);
    }

	public void OnClickBtnChangeMiMa() //修改密码
    {
		// A new input panel is made on every click, in password mode and prefilled with the stored
		// password; it destroys itself when closed.
		Instantiate(CanvasSpaceOverlay.Instance.panelInput, CanvasSpaceOverlay.Instance.canvasMatch1).GetComponent<PanelInput>().Show("修改密码", OnXiuGaiMiMa, inputMiMa.text, true);
    }

	/// <summary>
	/// ss is the typed text and cc closes the input panel; it is called only from the network
	/// callback, so a failed check leaves the input open.
	/// </summary>
	public void OnXiuGaiMiMa(string ss, Action cc)
	{
		// Trimming happens before every check, so " abc123 " becomes "abc123" and passes the
		// length rule with 6 characters.
		string mm = ss.Trim();
		if (string.IsNullOrEmpty(mm))
		{
			CanvasShow.Instance.panelTiShi.TiShi("密码不能为空！");
		}
		else if (mm == inputMiMa.text)
		{
			CanvasShow.Instance.panelTiShi.TiShi("未修改密码！");
		}
		else if (mm.Length < 6)
		{
			// For example, "12345" has length 5 and is rejected here.
			CanvasShow.Instance.panelTiShi.TiShi("密码最少6位！");
		}
		else
		{
			// The stored old password and the new one are sent, with the new value passed twice.
			StartCoroutine(NetProbably.Instance.EditePassword(UserInfo.Instance.mobile, UserInfo.Instance.accessToken, UserInfo.Instance.psd, mm, mm, delegate(string s)
			{
				CanvasShow.Instance.panelTiShi.TiShi(s);
				// After showing the returned message, the new password is stored in both UserInfo
				// and the field, then the input closes.
				inputMiMa.text = (UserInfo.Instance.psd = mm);
				cc();
			}));
		}
    }

	public void OnClickBtnGongSiDianHua() //修改公司电话
    {
		Instantiate(CanvasSpaceOverlay.Instance.panelInput, CanvasSpaceOverlay.Instance.canvasMatch1).GetComponent<PanelInput>().Show("修改公司电话", OnXiuGaiGongSiDianHua, textGongSiDianHua.text);
    }

	public void OnXiuGaiGongSiDianHua(string ss, Action cc)
	{
		string dianHua = ss.Trim();
		if (string.IsNullOrEmpty(dianHua))
		{
			CanvasShow.Instance.panelTiShi.TiShi("公司电话不能为空！");
		}
		else if (dianHua == textGongSiDianHua.text)
		{
			CanvasShow.Instance.panelTiShi.TiShi("未修改信息！");
		}
		else if (dianHua.Length > 13)
		{
			// The limit counts trimmed characters, so a 14-character entry such as
			// "010-1234-56789" stops here.
			CanvasShow.Instance.panelTiShi.TiShi("输入内容超出字数限制！");
		}
		else
		{
			// Only the phone argument is set; the three nulls fill the other fields.
			StartCoroutine(NetProbably.Instance.XiuGaiGeRenXinXi(UserInfo.Instance.accessToken, UserInfo.Instance.userId, null, null, null, dianHua, delegate(string s)
			{
				CanvasShow.Instance.panelTiShi.TiShi(s);
				textGongSiDianHua.text = dianHua;
				// The main title's hotline text is rebuilt with the same prefix so both places
				// show the new number.
				CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.textFuWuReXian.text = "服务热线：" + dianHua;
				cc();
			}));
		}
    }

	public void OnClickBtnGongSiMingCheng() //公司名称修改
    {
		// The company name is edited in its own panel, not through PanelInput.
		CanvasSpaceOverlay.Instance.panelSetGongSiMingChengAndShuiYin.Show();
		CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.Hide();
    }

	public void OnClickBtnVIP()
	{
		CanvasSpaceOverlay.Instance.panelVIP.Show();
		CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.Hide();
	}

	public IEnumerator WaitForSetFenBianLvText() //分辨率设置
    {
		yield return new WaitForFixedUpdate();
		textFenBianLv.text = string.Format("当前{0}x{1}", Screen.width, Screen.height);
	}

	public void OnChongZhiXiaZaiOpen()
	{
		MoveOut();
		CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.panelXiaZaiJiLuOrChongZhiXiaoFei.Show();
		CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.panelXiaZaiJiLuOrChongZhiXiaoFei.OnGetData();
		LeanTween.moveX(CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.panelXiaZaiJiLuOrChongZhiXiaoFei.GetComponent<RectTransform>(), 0f, 0.5f);
	}

	public void MoveOut()
    {
		// The tween is skipped only at exactly -721, so a call made mid-tween starts a new tween.
		if (GetComponent<RectTransform>().anchoredPosition.x != -721f)
		{
			LeanTween.moveX(GetComponent<RectTransform>(), -721f, 0.5f);
		}
	}

	public void MoveIn()
    {
		// Tweens back to x 0, undoing MoveOut.
		LeanTween.moveX(GetComponent<RectTransform>(), 0f, 0.5f);
	}

	public void OnDisable()
	{
		// The chained assignment sets all four texts to empty, and OnEnable fills them again.
		textGongSiDianHua.text = (inputMiMa.text = (textGongSiMingCheng.text = (textFenBianLv.text = string.Empty)));
	}
}
