// Privacy consent, log in, register, password recovery and change, the main screen's start-up, leaving.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using StartProgram;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AccountTests
{
	[Fact]
	public void PrivacyAgreementShowsUntilAcceptedItsLinksOpenTheAgreementsAndTheConsentIsKept()
	{
		using (new Player())
		{
			Assert.True(Player.At("CanvasStart/panelPrivacyAuthority").activeInHierarchy);
			// A click on each link's words opens that agreement.
			int opened = Application.OpenedUrls.Count;
			Player.Do("pointer CanvasStart/panelPrivacyAuthority/content click 用户协议");
			Player.Do("pointer CanvasStart/panelPrivacyAuthority/content click 隐私政策");
			// Skip(opened) keeps only the URLs these two clicks opened, in click order.
			Assert.Equal(new[] { "http://portal.example/%E7%94%A8%E6%88%B7%E5%8D%8F%E8%AE%AE.txt", "http://portal.example/%E9%9A%90%E7%A7%81%E6%94%BF%E7%AD%96.txt" }, Application.OpenedUrls.Skip(opened));
			Player.Click("CanvasStart/panelPrivacyAuthority/btnClose");
			Assert.True(PlayerPrefs.HasKey("PanelPrivacyAuthority"));
			// GameObject.Find sees only active objects, so this holds whether the panel was hidden
			// or destroyed.
			Assert.Null(GameObject.Find("CanvasStart/panelPrivacyAuthority"));
		}
	}

	/// <summary> Registers through the register panel with the code the backend issued, leaving the login panel filled in. </summary>
	internal static void Register(Player p, string mobile, string company, string password, string invite = "")
	{
		// The privacy panel shows only until consent is kept, so the first registration in a
		// Player closes it and later calls find none.
		if (GameObject.Find("CanvasStart/panelPrivacyAuthority")) Player.Click("CanvasStart/panelPrivacyAuthority/btnClose");
		Player.Click("CanvasStart/panelLogin/btnZhuCe");
		Player.Type("CanvasStart/panelZhuCe/inputMobile", mobile);
		Player.Click("CanvasStart/panelZhuCe/btnSendCode");
		// The code is issued asynchronously and LastCode stays null until then, so it is polled
		// before being typed.
		Assert.True(Player.Until(() => p.Backend.LastCode(mobile) != null));
		Player.Type("CanvasStart/panelZhuCe/inputCode", p.Backend.LastCode(mobile));
		Player.Type("CanvasStart/panelZhuCe/inputUserName", company);
		Player.Type("CanvasStart/panelZhuCe/inputPwd", password);
		Player.Type("CanvasStart/panelZhuCe/inputPwdAgain", password);
		Player.Type("CanvasStart/panelZhuCe/inputYaoQingMa", invite);
		Player.Click("CanvasStart/panelZhuCe/btnOk");
		// Returning only once the login panel is back lets callers type into it at once.
		Assert.True(Player.Until(() => GameObject.Find("CanvasStart/panelLogin") != null));
	}

	/// <summary> Logs in from the login panel as it stands and waits for the main screen's title. </summary>
	internal static void LogIn(string mobile, string password, string company)
	{
		Player.Type("CanvasStart/panelLogin/inputZhangHao", mobile);
		Player.Type("CanvasStart/panelLogin/inputPwd", password);
		Player.Click("CanvasStart/panelLogin/btnLogin");
		// The title may not exist yet; the null-conditional chain then gives null, which "== true"
		// counts as not yet.
		Assert.True(Player.Until(() => GameObject.Find("CanvasSpaceOverlay/panelMain/panelMainTitle/textGongSiXinXi")?.GetComponent<Text>().text.Contains(company) == true));
	}


	/// <summary> The host sends the program to the background and back; the pause began the given hours ago. </summary>
	static void Background(double hours)
	{
		EngineLoop.Broadcast("OnApplicationPause", true);
		// The pause records pauseTime, so the shift must come after it and before the resume,
		// which then sees a pause of the given length without waiting.
		UnityEngine.Object.FindObjectOfType<PauseCheckResetLogin>().pauseTime -= TimeSpan.FromHours(hours);
		EngineLoop.Broadcast("OnApplicationPause", false);
	}

	[Fact]
	public void RegisterThenLogInRunsTheMainScreensStartUpForANewOrdinaryUser()
	{
		using (Player p = new Player())
		{
			Register(p, "13800000001", "示例婚庆公司", "secret1");
			// A completed registration leaves its mobile number in the login panel's account
			// field.
			Assert.Equal("13800000001", Player.At("CanvasStart/panelLogin/inputZhangHao").GetComponent<InputField>().text);
			Player.Click("CanvasStart/panelLogin/btnLogin");
			Assert.True(Player.Until(() => SceneManager.GetActiveScene().name == "MainMobile"));
			Assert.False(string.IsNullOrEmpty(UserInfo.Instance.accessToken));
			Assert.Equal(p.Backend.UserId("13800000001").ToString(), UserInfo.Instance.userId);
			Text title = Player.At("CanvasSpaceOverlay/panelMain/panelMainTitle/textGongSiXinXi").GetComponent<Text>();
			Assert.True(Player.Until(() => title.text.Contains("示例婚庆公司")), title.text);
			// The chain runs to its end: the last step before the paid-version check writes the default cover.
			Assert.True(Player.Until(() => File.Exists(DownFileManager.Instance.savePath + "/DefaultLocalChanPinFengMian")));
			Assert.Equal(VipType.普通会员, UserInfo.Instance.vipType);
			Assert.Equal("3D虚拟婚礼展示", Player.At("CanvasSpaceOverlay/panelMain/panelCenter/hunLiZhanShiName").GetComponent<Text>().text);
			Assert.Equal("婚礼设计图库", Player.At("CanvasSpaceOverlay/panelMain/panelCenter/hunLiSheJiName").GetComponent<Text>().text);
			Assert.True(Player.At("CanvasSpaceOverlay/panelWelcome").activeSelf);
			Assert.True(Player.At("CanvasSpaceOverlay/panelTanChuYaoQing").activeSelf);
			Assert.Equal("2", Player.At("CanvasSpaceOverlay/panelMain/panelMainMenu/panelTongZhi/imgTongZhi").GetComponent<Text>().text);
			// The APK self-update (HousekeepingTests) is the only step allowed to fail here.
			EngineLoop.RunFrames(5);
			// Any error whose text lacks "PanelVersion" fails the test.
			Assert.All(EngineLoop.Errors, e => Assert.Contains("PanelVersion", e));
		}
	}

	[Fact]
	public void ASuperVipWithTheSecondSuperTierKeepsItsTier()
	{
		using (Player p = new Player())
		{
			Register(p, "13800000010", "示例婚庆公司", "secret1");
			// vip1 makes the user a super VIP; the second tier, vip12, must not change vip1Type
			// from 普通会员.
			p.Backend.SetVip(p.Backend.UserId("13800000010"), "vip1", vipTwo: "vip12");
			LogIn("13800000010", "secret1", "示例婚庆公司");
			Assert.Equal(VipType.超级VIP, UserInfo.Instance.vipType);
			Assert.Equal(Vip1Type.普通会员, UserInfo.Instance.vip1Type);
		}
	}

	[Fact]
	public void LogInRefusesAWrongPasswordWithTheReplysMessageAndRemembersTheAccountWhenAsked()
	{
		using (Player p = new Player())
		{
			Register(p, "13800000002", "示例婚庆公司", "secret1");
			Player.Type("CanvasStart/panelLogin/inputPwd", "wrong12");
			// Return submits the login as the button does.
			Player.Do("key Return");
			Assert.True(Player.Until(() => Player.Tip == "密码错误"), Player.Tip);
			Assert.Equal(Scenes.First, SceneManager.GetActiveScene().name);
			// A refused login remembers no password even before the toggle is set.
			Assert.False(PlayerPrefs.HasKey("userPwd"));
			Player.At("CanvasStart/panelLogin/togJiZhu").GetComponent<Toggle>().isOn = true;
			LogIn("13800000002", "secret1", "示例婚庆公司");
			Assert.Equal("13800000002", PlayerPrefs.GetString("userName"));
			Assert.Equal("secret1", PlayerPrefs.GetString("userPwd"));
		}
	}

	[Fact]
	public void RegisteringWithAnInviteCodeShowsTheInvitersCustomerService()
	{
		using (Player p = new Player())
		{
			Register(p, "13800000003", "示例婚庆公司", "secret1");
			Assert.Null(GameObject.Find("DontDestroyOnLoadObject/CanvasShow/panelLianXiKeFu"));
			// The invite code is "YQ" plus the inviter's id in six digits: id 3 gives "YQ000003".
			Register(p, "13800000004", "另一家婚庆", "secret2", "YQ" + p.Backend.UserId("13800000003").ToString("D6"));
			Assert.True(Player.Until(() => GameObject.Find("DontDestroyOnLoadObject/CanvasShow/panelLianXiKeFu") != null));
			Assert.Equal("13000000000", Player.At("DontDestroyOnLoadObject/CanvasShow/panelLianXiKeFu/textPhone").GetComponent<Text>().text);
			LogIn("13800000004", "secret2", "另一家婚庆");
		}
	}

	[Fact]
	public void APasswordRecoveredWithAnSmsCodeLogsIn()
	{
		using (Player p = new Player())
		{
			Register(p, "13800000005", "示例婚庆公司", "secret1");
			Player.Click("CanvasStart/panelLogin/btnZhaoHui");
			Player.Type("CanvasStart/panelZhaoHui/inputMobile", "13800000005");
			Player.Click("CanvasStart/panelZhaoHui/btnSendCode");
			Assert.True(Player.Until(() => p.Backend.LastCode("13800000005") != null));
			Player.Type("CanvasStart/panelZhaoHui/inputCode", p.Backend.LastCode("13800000005"));
			Player.Type("CanvasStart/panelZhaoHui/inputPwd", "found12");
			Player.Type("CanvasStart/panelZhaoHui/inputPwdAgain", "found12");
			Player.Click("CanvasStart/panelZhaoHui/btnOk");
			Assert.True(Player.Until(() => GameObject.Find("CanvasStart/panelLogin") != null));
			Assert.Equal("密码已重置", Player.Tip);
			LogIn("13800000005", "found12", "示例婚庆公司");
		}
	}

	[Fact]
	public void APasswordChangedInThePersonalCentreIsTheOneThatLogsInNextTime()
	{
		using (Player p = new Player())
		{
			Register(p, "13800000006", "示例婚庆公司", "secret1");
			LogIn("13800000006", "secret1", "示例婚庆公司");
			Player.Click("CanvasSpaceOverlay/panelMain/panelMainTitle/btnGeRenZhongXin");
			Player.Click("CanvasSpaceOverlay/panelSettingGeRenZhongXin/panelGeRenZhongXin/btnChangeMiMa");
			Player.Type("CanvasSpaceOverlay/canvasMatch1/panelInput(Clone)/input", "changed1");
			Player.Click("CanvasSpaceOverlay/canvasMatch1/panelInput(Clone)/btnOk");
			Assert.True(Player.Until(() => Player.Tip == "密码修改成功"), Player.Tip);
			// Back at the login panel through two hours in the background.
			Background(2.1);
			Assert.True(Player.Until(() => GameObject.Find("CanvasStart/panelLogin") != null));
			// Only the password is typed: the account field is still filled in.
			Player.Type("CanvasStart/panelLogin/inputPwd", "secret1");
			Player.Click("CanvasStart/panelLogin/btnLogin");
			Assert.True(Player.Until(() => Player.Tip == "密码错误"), Player.Tip);
			LogIn("13800000006", "changed1", "示例婚庆公司");
		}
	}

	[Fact]
	public void LoginWithAnEmptyPasswordIsAnsweredByThePanelsMessage()
	{
		using (new Player())
		{
			Player.Type("CanvasStart/panelLogin/inputZhangHao", "13800000000");
			Player.Click("CanvasStart/panelLogin/btnLogin");
			Assert.Equal("账号和密码必须填写", Player.At("DontDestroyOnLoadObject/CanvasShow/panelTiShi/tishi").GetComponent<Text>().text);
		}
	}

	[Fact]
	public void LeavingAsksToConfirmTwiceOnThisPlatformThenQuits()
	{
		using (Player p = new Player())
		{
			Register(p, "13800000007", "示例婚庆公司", "secret1");
			LogIn("13800000007", "secret1", "示例婚庆公司");
			Player.Click("CanvasSpaceOverlay/panelMain/panelMainTitle/btnExit");
			Player.Click("DontDestroyOnLoadObject/CanvasShow/panelSelect/btnYes");
			// Not Windows: GameManager.OnApplicationQuit cancels the quit and asks once more.
			Assert.False(EngineLoop.QuitRequested);
			Assert.Equal("亲，是否要退出？", Player.At("DontDestroyOnLoadObject/CanvasShow/panelSelect/textTiShi").GetComponent<Text>().text);
			Player.Click("DontDestroyOnLoadObject/CanvasShow/panelSelect/btnYes");
			Assert.True(EngineLoop.QuitRequested);
		}
	}

	[Fact]
	public void ALogInElsewhereSendsThisSessionBackToTheLoginPanel()
	{
		using (Player p = new Player())
		{
			Register(p, "13800000008", "示例婚庆公司", "secret1");
			Player.At("CanvasStart/panelLogin/togJiZhu").GetComponent<Toggle>().isOn = true;
			LogIn("13800000008", "secret1", "示例婚庆公司");
			Assert.True(Player.Until(() => Player.At("CanvasSpaceOverlay/panelMain/panelCenter/hunLiSheJiName").GetComponent<Text>().text != ""));
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiSheJi");
			// The public design of the list.
			Assert.True(Player.Until(() => FilesTests.Item("蓝调舞台设计") != null));
			FilesTests.Item("蓝调舞台设计").GetComponent<Button>().onClick.Invoke();
			EngineLoop.Frame();
			Assert.True(Player.Until(() => GameObject.Find("CanvasSpaceOverlay/panelKanTu3/btnDownShiGong")?.GetComponent<Text>().text == "下载效果图源文件"));
			// Another device logs in to the same account, which takes a new token.
			using (HttpClient other = new HttpClient())
			{
				HttpRequestMessage rq = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1:" + p.Backend.Port + "/api/user/login?mobile=13800000008&password=secret1");
				rq.Headers.Host = "test.backend.example";
				// This login must succeed: only then does the old token go stale, so that the
				// download below is refused.
				Assert.Contains("\"code\":200", other.Send(rq).Content.ReadAsStringAsync().Result);
			}
			// The source-file download asks with the old token.
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnDownShiGong");
			// Back at the login panel, filled in from what was remembered.
			Assert.True(Player.Until(() => GameObject.Find("CanvasStart/panelLogin/inputPwd")?.GetComponent<InputField>().text == "secret1"));
			Assert.Equal("您的账号已在别处登陆！", Player.Tip);
			Player.Click("CanvasStart/panelLogin/btnLogin");
			Assert.True(Player.Until(() => SceneManager.GetActiveScene().name == "MainMobile"));
		}
	}

	[Fact]
	public void TwoHoursInTheBackgroundAskForANewLogInAndLessDoesNot()
	{
		using (Player p = new Player())
		{
			Register(p, "13800000009", "示例婚庆公司", "secret1");
			LogIn("13800000009", "secret1", "示例婚庆公司");
			// 1.99 comes first: it must leave the session in MainMobile, and 2.01 then sends it
			// back to the first scene.
			foreach (double hours in new[] { 1.99, 2.01 })
			{
				Background(hours);
				EngineLoop.RunFrames(5);
				Assert.Equal(hours > 2 ? Scenes.First : "MainMobile", SceneManager.GetActiveScene().name);
			}
			Assert.All(EngineLoop.Errors, e => Assert.Contains("PanelVersion", e));
		}
	}
}
