// Jobs J1–J7: privacy consent, log in, register, the way to the main screen.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests
{

	[Fact]
	public void PrivacyAgreementShowsUntilAcceptedThenTheConsentIsKept()
	{
		using (new Player())
		{
			Assert.True(Player.At("CanvasStart/panelPrivacyAuthority").activeInHierarchy);
			Player.Click("CanvasStart/panelPrivacyAuthority/btnClose");
			Assert.True(PlayerPrefs.HasKey("PanelPrivacyAuthority"));
			Assert.Null(GameObject.Find("CanvasStart/panelPrivacyAuthority"));
		}
	}

	/// <summary> Registers through the register panel with the code the backend issued, leaving the login panel filled in. </summary>
	internal static void Register(Player p, string mobile, string company, string password)
	{
		Player.Click("CanvasStart/panelPrivacyAuthority/btnClose");
		Player.Click("CanvasStart/panelLogin/btnZhuCe");
		Player.Type("CanvasStart/panelZhuCe/inputMobile", mobile);
		Player.Click("CanvasStart/panelZhuCe/btnSendCode");
		Assert.True(Player.Until(() => p.Backend.LastCode(mobile) != null));
		Player.Type("CanvasStart/panelZhuCe/inputCode", p.Backend.LastCode(mobile));
		Player.Type("CanvasStart/panelZhuCe/inputUserName", company);
		Player.Type("CanvasStart/panelZhuCe/inputPwd", password);
		Player.Type("CanvasStart/panelZhuCe/inputPwdAgain", password);
		Player.Click("CanvasStart/panelZhuCe/btnOk");
		Assert.True(Player.Until(() => GameObject.Find("CanvasStart/panelLogin") != null));
	}

	[Fact]
	public void RegisterThenLogInReachesTheMainScreenWithTheCompanyNameInItsTitle()
	{
		using (Player p = new Player())
		{
			Register(p, "13800000001", "示例婚庆公司", "secret1");
			Assert.Equal("13800000001", Player.At("CanvasStart/panelLogin/inputZhangHao").GetComponent<InputField>().text);
			Player.Click("CanvasStart/panelLogin/btnLogin");
			Assert.True(Player.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMobile"));
			Assert.False(string.IsNullOrEmpty(UserInfo.Instance.accessToken));
			Assert.Equal(p.Backend.UserId("13800000001").ToString(), UserInfo.Instance.userId);
			Text title = Player.At("CanvasSpaceOverlay/panelMain/panelMainTitle/textGongSiXinXi").GetComponent<Text>();
			Assert.True(Player.Until(() => title.text.Contains("示例婚庆公司")), title.text);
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
}
