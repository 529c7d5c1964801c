// Jobs J1–J7: privacy consent, log in, register, the way to the main screen.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests
{
	static void Click(string path) { Player.At(path).GetComponent<Button>().onClick.Invoke(); }
	static void Type(string path, string text) { Player.At(path).GetComponent<InputField>().text = text; }

	[Fact]
	public void PrivacyAgreementShowsUntilAcceptedThenTheConsentIsKept()
	{
		using (new Player())
		{
			Assert.True(Player.At("CanvasStart/panelPrivacyAuthority").activeInHierarchy);
			Click("CanvasStart/panelPrivacyAuthority/btnClose");
			Assert.True(PlayerPrefs.HasKey("PanelPrivacyAuthority"));
			Assert.Null(GameObject.Find("CanvasStart/panelPrivacyAuthority"));
		}
	}

	[Fact]
	public void LoginWithAnEmptyPasswordIsAnsweredByThePanelsMessage()
	{
		using (new Player())
		{
			Type("CanvasStart/panelLogin/inputZhangHao", "13800000000");
			Click("CanvasStart/panelLogin/btnLogin");
			Assert.Equal("账号和密码必须填写", Player.At("DontDestroyOnLoadObject/CanvasShow/panelTiShi/tishi").GetComponent<Text>().text);
		}
	}
}
