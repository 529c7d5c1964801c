// Check-in, notices, invitations, customer service, feedback, profile, company name and watermark, resolution.
using System;
using System.IO;
using System.Linq;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileTests
{
	const string Mobile = "13800000001", Title = "CanvasSpaceOverlay/panelMain/panelMainTitle/", Menu = "CanvasSpaceOverlay/panelMain/panelMainMenu/",
		Setting = "CanvasSpaceOverlay/panelSettingGeRenZhongXin/", Notice = "CanvasSpaceOverlay/prefabTongZhi(Clone)/Image/";

	/// <summary> A registered user, logged in, on the main screen once its start-up requests are answered. </summary>
	static Player LoggedIn()
	{
		Player p = new Player();
		AccountTests.Register(p, Mobile, "示例婚庆公司", "secret1");
		LogIn();
		return p;
	}

	static void LogIn()
	{
		Player.Type("CanvasStart/panelLogin/inputZhangHao", Mobile);
		Player.Type("CanvasStart/panelLogin/inputPwd", "secret1");
		Player.Click("CanvasStart/panelLogin/btnLogin");
		// Start-up ends by offering the update; not now.
		Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance && CanvasSpaceOverlay.Instance.panelMain.panelMainMenu.panelTongZhi.tongZhis.Count > 0 && TiShi().StartsWith("点击确定开始安装")));
		Player.Click("DontDestroyOnLoadObject/CanvasShow/panelTiShi/btnClose");
	}

	/// <summary> The width of the picture an image shows (0: none); the tests tell the shipped pictures apart by width. </summary>
	static int Shown(DisplayUGUI d) { return d._defaultTexture == null ? 0 : d._defaultTexture.width; }
	static string TiShi() { return CanvasShow.Instance.panelTiShi.tishi.text; }

	/// <summary> The text of the notice on screen (the last one opened), or null. </summary>
	static string NoticeText()
	{
		// Every opened notice is added as the last child, so the last match is the newest one.
		Transform n = CanvasSpaceOverlay.Instance.transform.Cast<Transform>().LastOrDefault(t => t.name == "prefabTongZhi(Clone)");
		return n == null ? null : n.Find("Image/Center").GetComponent<Text>().text;
	}

	[Fact]
	public void CheckInAddsPointsAndMarksTodayAndASecondCheckInIsRefused()
	{
		using (Player p = LoggedIn())
		{
			PanelQianDao panel = CanvasSpaceOverlay.Instance.panelQianDao;
			GameObject marker = CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.isQianDao;
			Assert.True(marker.activeSelf);
			Player.Click(Title + "btnQianDao");
			DateTime today = DateTime.Today;
			// The grid pads the first week with one blank cell per weekday before the 1st, counted
			// from Sunday as 0. If the 1st is a Wednesday (3), the 10th sits at child 3 + 10 - 1 =
			// 12.
			Transform cell = panel._itemParent.GetChild((int)today.AddDays(1 - today.Day).DayOfWeek + today.Day - 1);
			Assert.Equal(today.Day.ToString(), cell.GetComponentInChildren<Text>().text);
			// A fresh account starts at 0 points; waiting for it ensures the panel has loaded
			// before check-in.
			Assert.True(Player.Until(() => panel.textLeiJiJiFen.text == "累积积分：0分"));
			Player.Click("CanvasSpaceOverlay/panelQianDao/btnQianDao");
			// One check-in is worth 5 points and starts a streak of 1.
			Assert.True(Player.Until(() => panel.textLeiJiJiFen.text == "累积积分：5分" && panel.textLianXu.text == "连续签到 1 天"));
			Assert.Equal("+5", panel.textAdd.text);
			// Only today's cell has an enabled picture, so the check-in marks no other day.
			Assert.Equal(new[] { cell }, panel._itemParent.Cast<Transform>().Where(t => t.GetComponents<DisplayUGUI>().Any(d => d.enabled)));
			Assert.False(panel.btnQianDao.interactable);
			Assert.False(marker.activeSelf);
			// The button is off now; a request sent all the same is refused by the backend.
			panel.OnClickBtnQianDao();
			Assert.True(Player.Until(() => panel.textAMsg.text == "今天已经签到过了"));
			// A refused check-in adds nothing and leaves the total as it was.
			Assert.Equal("+0", panel.textAdd.text);
			Assert.Equal("累积积分：5分", panel.textLeiJiJiFen.text);
			Player.Click("CanvasSpaceOverlay/panelQianDao/btnHuoQu");
			Assert.True(Player.Until(() => Shown(CanvasSpaceOverlay.Instance.panelDuiHuanGuiZe.img) == 3));
		}
	}

	[Fact]
	public void NoticeShowsItsImageRunsItsLuaAndOnceDismissedStaysAwayAfterARestart()
	{
		using (Player p = LoggedIn())
		{
			PanelTongZhi tongZhi = CanvasSpaceOverlay.Instance.panelMain.panelMainMenu.panelTongZhi;
			Assert.Equal("2", tongZhi.imgTongZhi.GetComponentInChildren<Text>().text);
			Player.Click(Menu + "panelTongZhi");
			Assert.Equal("婚礼作品图库新增两套作品，欢迎查看。", NoticeText());
			Assert.True(Player.Until(() => Shown(Player.At(Notice + "RawImage").GetComponent<DisplayUGUI>()) == 5));
			Player.Click(Notice + "Group/btnNext");
			Assert.True(Player.Until(() => NoticeText() == "每日签到可领取积分。"));
			// The badge counts unread notices. Moving past the first notice marks it read, so 2
			// becomes 1.
			Assert.Equal("1", tongZhi.imgTongZhi.GetComponentInChildren<Text>().text);
			Player.Click(Notice + "Group/btnChaKan");
			// The view button runs the notice's Lua, which sets this global once.
			Assert.Equal(1, HotUpdate.Instance.luaenv.Global.Get<int>("chakan"));
			Player.Click(Notice + "BtnX");

			// A restart keeps the data folder and prefs but returns to the login screen, so the
			// user logs in again.
			p.Restart();
			LogIn();
			tongZhi = CanvasSpaceOverlay.Instance.panelMain.panelMainMenu.panelTongZhi;
			// The first notice stays read across the restart, so opening the notices goes straight
			// to the second one.
			Assert.Equal("1", tongZhi.imgTongZhi.GetComponentInChildren<Text>().text);
			Player.Click(Menu + "panelTongZhi");
			Assert.Equal("每日签到可领取积分。", NoticeText());
			Player.Click(Notice + "Group/btnNext");
			// Reading the last unread notice hides the badge.
			Assert.True(Player.Until(() => !tongZhi.imgTongZhi.activeSelf));
			// With nothing unread, the same button opens the message list, which still holds both
			// notices.
			Player.Click(Menu + "panelTongZhi");
			Text list = CanvasSpaceOverlay.Instance.panelXiaoXiLieBiao.textContent;
			Assert.True(Player.Until(() => list.text.Contains("婚礼作品图库新增两套作品") && list.text.Contains("每日签到可领取积分")), list.text);
		}
	}

	[Fact]
	public void InvitationPopupLeadsToThePosterSavedAndSharedAndToTheInviteList()
	{
		using (Player p = LoggedIn())
		{
			Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance.panelTanChuYaoQing.gameObject.activeSelf));
			Player.Click("CanvasSpaceOverlay/panelTanChuYaoQing/btnLing");
			Player.Click("CanvasSpaceOverlay/panelYaoQing/btnHaiBao");
			// The poster is written asynchronously. The count assumes the cache held no other PNG,
			// so the single file found is the poster.
			Assert.True(Player.Until(() => Directory.GetFiles(Application.temporaryCachePath, "*.png").Length == 1));
			string poster = Directory.GetFiles(Application.temporaryCachePath, "*.png")[0];
			Texture2D made = new Texture2D(2, 2);
			Assert.True(made.LoadImage(File.ReadAllBytes(poster)));
			// The test pictures differ by width (3, 4, 5, 6, 7, 8), so the width alone shows which
			// one was used.
			Assert.Equal((6, 4), (made.width, made.height));
			Assert.Equal(6, Shown(CanvasSpaceOverlay.Instance.panelYaoQingHaiBao.img));
			Player.Click("CanvasSpaceOverlay/panelYaoQingHaiBao/btnBaoCun");
			Assert.Equal("保存成功！", TiShi());
			Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Gallery"), "*.png", SearchOption.AllDirectories));
			Player.Click("CanvasSpaceOverlay/panelYaoQingHaiBao/btnFenXiang");
			// Sharing sends the very file written to the cache, with a single target.
			Assert.Equal((poster, "com.tencent.mm"), (NativeShare.Shared.Last().Files.Single(), NativeShare.Shared.Last().Targets.Single()));
			Player.Click("CanvasSpaceOverlay/panelYaoQing/btnMingDan");
			Text summary = CanvasSpaceOverlay.Instance.panelYaoQingMingDan.textYaoQingZongShu;
			Assert.True(Player.Until(() => summary.text.StartsWith("邀约总数：0")), summary.text);
		}
	}

	[Fact]
	public void WelcomeCustomerServiceCompanyServiceAndSharedWorksShowTheBackendsContacts()
	{
		using (Player p = LoggedIn())
		{
			PanelWelcome welcome = CanvasSpaceOverlay.Instance.panelWelcome;
			Assert.True(Player.Until(() => welcome.textPhone.text == "微信号：13000000000"));
			Player.Click("CanvasSpaceOverlay/panelWelcome/btnClose");
			// Closing stores this key, which keeps the welcome from showing again.
			Assert.True(PlayerPrefs.HasKey(PanelWelcome.PlayerPrefsKey));
			PanelLianXiKeFu keFu = CanvasShow.Instance.panelLianXiKeFu;
			// Logging in shows it only when the channel answers before the main scene loads; its title is given when it closes.
			if (!keFu.gameObject.activeSelf)
			{
				Player.Click(Menu + "btnLianXiKeFu");
			}
			// The panel is closed even if it came up on its own, so that the title set on close is
			// present when it is opened again.
			Player.Click("DontDestroyOnLoadObject/CanvasShow/panelLianXiKeFu/btnClose");
			Player.Click(Menu + "btnLianXiKeFu");
			Assert.True(Player.Until(() => keFu.gameObject.activeSelf && Shown(keFu.img) == 7));
			Assert.Equal(("13000000000", "您的专属客服："), (keFu.textPhone.text, keFu.textTitle.text));
			Player.Click(Menu + "btnFuWu");
			PanelFuWu fuWu = CanvasSpaceOverlay.Instance.panelFuWu;
			Assert.True(Player.Until(() => fuWu.textName.text == "示例婚礼策划公司"));
			Assert.Equal(("13000000000", "http://www.designstudio.example"), (fuWu.textPhone.text, fuWu.textUrl.text));
			Assert.True(Player.Until(() => Shown(fuWu.erWeiMa2) == 8));
			Player.Click(Menu + "btnGongXiang");
			Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance.panelGongXiangZuoPin.textPhone.text == "13000000000"));
			Player.Click("CanvasSpaceOverlay/panelGongXiangZuoPin/btnBoDaDianHua");
			Assert.Equal("tel://13000000000", Application.OpenedUrls.Last());
		}
	}

	[Fact]
	public void FeedbackReachesTheBackendAndAnEmptyTextIsAnsweredByThePanel()
	{
		using (Player p = LoggedIn())
		{
			Player.Click(Title + "btnGeRenZhongXin");
			Player.Click(Setting + "panelGeRenZhongXin/btnIdeaBack");
			Player.Type(Setting + "panelIderBack/input", "   ");
			Player.Click(Setting + "panelIderBack/btnOk");
			// A text of spaces only counts as empty and is refused by the panel itself.
			Assert.Equal("输入的内容为空", TiShi());
			Player.Type(Setting + "panelIderBack/input", "希望增加更多中式作品");
			Player.Click(Setting + "panelIderBack/btnOk");
			Assert.True(Player.Until(() => p.Backend.FeedbackOf(Mobile).Count > 0));
			// Exactly one entry arrives, which shows the whitespace-only text was never sent.
			Assert.Equal(new[] { "希望增加更多中式作品" }, p.Backend.FeedbackOf(Mobile));
		}
	}

	[Fact]
	public void ProfileRenamesUploadsTheAvatarAndShowsMembershipPointsAndRecords()
	{
		using (Player p = LoggedIn())
		{
			string picture = Path.Combine(p.DataDir, "me.png");
			File.WriteAllBytes(picture, new Texture2D(4, 4).EncodeToPNG());
			// The image picker returns the file named by this variable.
			Environment.SetEnvironmentVariable("UNITY_STANDIN_PICK", picture);
			PanelSettingGeRenZhongXin s = CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin;
			Player.Click(Title + "btnGeRenZhongXin");
			Assert.True(Player.Until(() => s.textJiFen.text.EndsWith("：0个")), s.textJiFen.text);
			// A free user: no expiry, the button to open a membership.
			Assert.Equal(("普通会员", "", true), (s.textVip.text, s.textDaoQiRiQi.text, s.openVip.gameObject.activeSelf));
			Assert.Equal("已使用流量：0G/2G", s.textLiuLiang.text);
			Player.Type(Setting + "textUserName", "新名字");
			Assert.True(Player.Until(() => UserInfo.Instance.userData.username == "新名字"));
			Player.Click(Setting + "imgTouXiang");
			Assert.True(Player.Until(() => Shown(s.imgTouXiang) == 4));
			Uri avatar = new Uri(UserInfo.Instance.userData.avatar);
			// The avatar URL maps onto the backend's files folder as host/path, so the uploaded
			// bytes can be compared with the picked file.
			Assert.Equal(File.ReadAllBytes(picture), File.ReadAllBytes(Path.Combine(p.Backend.FilesDir, avatar.Host, avatar.LocalPath.TrimStart('/'))));
			Player.Click(Setting + "panelGeRenZhongXin/btnXiaoFeiJiLu");
			Assert.Equal("消费记录", s.panelXiaZaiJiLuOrChongZhiXiaoFei.textTitle.text);
			Player.Click(Setting + "btnAllScore");
			Assert.True(Player.Until(() => s.panelXiaZaiJiLuOrChongZhiXiaoFei.textContent.text.EndsWith("：0")));
			Player.Click(Setting + "panelXiaZaiJiLuOrChongZhiXiaoFei/btnClose");
			// Closing the records panel slides the personal centre back to x = 0.
			Assert.True(Player.Until(() => !s.panelXiaZaiJiLuOrChongZhiXiaoFei.gameObject.activeSelf && s.panelGeRenZhongXin.GetComponent<RectTransform>().anchoredPosition.x == 0f));

			p.Restart();
			LogIn();
			Player.Click(Title + "btnGeRenZhongXin");
			Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.textUserName.text == "新名字"));
		}
	}

	[Fact]
	public void CompanyNameAndWatermarkStyleShowInTheTitleAndOnImagesAndThePhoneInTheHotline()
	{
		using (Player p = LoggedIn())
		{
			Text title = CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.textGongSiXinXi;
			Player.Click(Title + "btnGeRenZhongXin");
			Player.Click(Setting + "panelGeRenZhongXin/btnGongSiDianHua");
			Player.Type("CanvasSpaceOverlay/canvasMatch1/panelInput(Clone)/input", "02088886666");
			Player.Click("CanvasSpaceOverlay/canvasMatch1/panelInput(Clone)/btnOk");
			Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.textFuWuReXian.text == "服务热线：02088886666"));
			Player.Click(Setting + "panelGeRenZhongXin/btnGongSiMingCheng");
			PanelSetGongSiMingChengAndShuiYin set = CanvasSpaceOverlay.Instance.panelSetGongSiMingChengAndShuiYin;
			Player.Type("CanvasSpaceOverlay/panelSetGongSiMingChengAndShuiYin/inputShuiYin", "新的婚庆公司");
			Player.Do("select CanvasSpaceOverlay/panelSetGongSiMingChengAndShuiYin/dropFonts 1");
			Player.Do("slide CanvasSpaceOverlay/panelSetGongSiMingChengAndShuiYin/sliderShuiYinBeiJingA 0.4");
			Player.Click("CanvasSpaceOverlay/panelSetGongSiMingChengAndShuiYin/btnOk");
			Assert.True(Player.Until(() => title.text == "新的婚庆公司"));
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiZuoPin");
			// The works are created after a request, so the list must have children before the
			// first one is clicked.
			Assert.True(Player.Until(() => GameObject.Find("CanvasSpaceOverlay/panelKanTu2/AScrollToInsPrefabItem") && GameObject.Find("CanvasSpaceOverlay/panelKanTu2/AScrollToInsPrefabItem").transform.childCount > 0));
			Player.Click("CanvasSpaceOverlay/panelKanTu2/AScrollToInsPrefabItem/prefabItem(Clone)");
			PanelkanTu3 image = CanvasSpaceOverlay.Instance.panelKanTu3;
			Assert.True(Player.Until(() => image.gameObject.activeSelf));
			// Font option 1 is 宋体.
			Assert.Equal(("新的婚庆公司", "宋体", 0.4f), (image.shuiYin.text, image.shuiYin.font.name, image.shuiYinBg.color.a));

			// No log-in is needed here, because only the style loaded at start-up is read.
			p.Restart();
			Assert.Equal("宋体", ShuiYinStyleManager.Instance.shuiYinStyle.font);
			// The opacity is stored as a float, so it is compared to three decimal places.
			Assert.Equal(0.4, ShuiYinStyleManager.Instance.shuiYinStyle.bgTouMingDu, 3);
		}
	}

	[Fact]
	public void ChosenResolutionAndFullScreenAreAppliedAndTheChoiceIsReappliedAfterARestart()
	{
		using (Player p = LoggedIn())
		{
			Player.Click(Title + "btnGeRenZhongXin");
			// The personal centre switches to portrait, and closing it goes back to landscape.
			Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
			Player.Click(Setting + "btnClose");
			Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
			Player.Click(Title + "btnFenBianLv");
			Dropdown sizes = CanvasSpaceOverlay.Instance.panelFenBianLv.dropFenBianLv;
			Assert.Equal(new[] { "全屏", "1920x1080", "1600x900", "1366x768", "1280x720", "1024x576" }, sizes.options.Select(o => o.text));
			Player.Do("select CanvasSpaceOverlay/panelFenBianLv/dropFenBianLv 5");
			Assert.Equal((1024, 576, false), (Screen.width, Screen.height, Screen.fullScreen));
			Player.Do("select CanvasSpaceOverlay/panelFenBianLv/dropFenBianLv 0");
			// Full screen takes the native size, 1920x1080 here, rather than a listed windowed
			// size.
			Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
			Player.Do("select CanvasSpaceOverlay/panelFenBianLv/dropFenBianLv 4");
			Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));

			p.Restart();
			// The last choice is reapplied at start-up, before any log-in.
			Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
		}
	}
}
