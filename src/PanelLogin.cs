/*
 * Login panel: it restores a saved account and password from PlayerPrefs and lets the user switch
 * to the CanvasStart register or recovery panels. On a login attempt it checks the input, saves
 * the credentials, shows panelWait and chains two coroutines. UserLogin returns an id, which
 * GetAccessTokenInLoginState needs for the token. When the token arrives, UserInfo is filled and
 * the main scene loads.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PanelLogin : APanelUniversalOnEnable
{
	/// <summary>
	/// PlayerPrefs key for the last account, saved on every login that passes the empty check.
	/// </summary>
	public const string userName = "userName";
	public const string userPwd = "userPwd";

	public Button btnZhuCe;
	public Button btnZhaoHui;

	public InputField inputZhangHao;
	public InputField inputPwd;

	public Button btnLogin;

	public Toggle togJiZhu;

	public void Start()
	{
		if (PlayerPrefs.HasKey(userName))
		{
			inputZhangHao.text = PlayerPrefs.GetString(userName);
		}

		// A stored password exists only if the remember toggle was on at the last login, so the
		// toggle is restored with it.
		if (PlayerPrefs.HasKey(userPwd))
		{
			inputPwd.text = PlayerPrefs.GetString(userPwd);
			togJiZhu.isOn = true;
		}

		btnLogin.onClick.AddListener(OnLogin);

		btnZhuCe.onClick.AddListener(() =>
		{
			ASingletonObject<CanvasStart>.Instance.panelZhuCe.Show();
			this.Hide();
		});

		btnZhaoHui.onClick.AddListener(() =>
		{
			ASingletonObject<CanvasStart>.Instance.panelZhaoHui.Show();
			this.Hide();
		});
	}

	public void Update()
	{
		// Tab moves focus to the password field only from the account field; from anywhere else it
		// goes back to the account field.
		if (SimpleInput.GetKeyDown(KeyCode.Tab))
		{
			if (inputZhangHao.isFocused)
			{
				inputPwd.Select();
			}
			else
			{
				inputZhangHao.Select();
			}
		}

		// Enter is ignored while panelWait is active, so a login already running is not started
		// twice.
		if ((SimpleInput.GetKeyDown(KeyCode.Return) || SimpleInput.GetKeyDown(KeyCode.KeypadEnter)) && !ASingletonObject<CanvasShow>.Instance.panelWait.gameObject.activeSelf)
		{
			OnLogin();
		}


	}

	public void OnLogin()
	{
		string zhangHao = inputZhangHao.text.Trim();
		string pwd = inputPwd.text.Trim();

		// Both values are trimmed, so whitespace-only input counts as empty and returns before
		// anything is saved.
		if (string.IsNullOrEmpty(pwd) || string.IsNullOrEmpty(zhangHao))
		{
			ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("账号和密码必须填写"); return;
		}

		PlayerPrefs.SetString(userName, zhangHao);
		if (togJiZhu.isOn)
		{
			PlayerPrefs.SetString(userPwd, pwd);
		}
		else
		{
			PlayerPrefs.DeleteKey(userPwd);
		}
		PlayerPrefs.Save();

		ASingletonObject<CanvasShow>.Instance.panelWait.Show();
		StartCoroutine(NetProbably.Instance.UserLogin(zhangHao, pwd, (st) =>
		{
			ASingletonObject<UserInfo>.Instance.userId = st;

			// Nested because the token request needs the id from the first call.
			StartCoroutine(NetProbably.Instance.GetAccessTokenInLoginState(st, zhangHao, (st2) =>
			{
				ASingletonObject<UserInfo>.Instance.accessToken = st2;
				ASingletonObject<UserInfo>.Instance.mobile = zhangHao;
				ASingletonObject<UserInfo>.Instance.psd = inputPwd.text.Trim();
				ASingletonObject<SceneLoadManager>.Instance.ToMain();

			}));
		}, ASingletonObject<CanvasShow>.Instance.OnShenHe));
	}
}
