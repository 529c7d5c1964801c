// VIP offers and contact prompts, buying a membership or topping up, buying one product, coupons.
// The backend stand-in leaves every order unpaid; only a test's own MarkPaid pays one.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaymentTests
{
	/// <summary>
	/// Prefixes of the payment panel's first page, its waiting page, and the coupon page.
	/// </summary>
	const string Begin = "CanvasSpaceOverlay/panelZhiFu/panelZhiFuBegin/", Wait = "CanvasSpaceOverlay/panelZhiFu/panelZhiFuWaitToZhiFu/";
	const string Coupons = "CanvasSpaceOverlay/panelSettingGeRenZhongXin/panelYouHuiQuanGuanLi/";

	static void LogIn(Player p, string mobile)
	{
		Player.LogInNewUser(p, mobile);
		// The channel's contact panel shows if its answer came before the main scene loaded.
		if (Shown("DontDestroyOnLoadObject/CanvasShow/panelLianXiKeFu/btnClose")) Player.Click("DontDestroyOnLoadObject/CanvasShow/panelLianXiKeFu/btnClose");
	}

	static bool Shown(string path) { return GameObject.Find(path) != null; }
	static string TextOf(string path) { GameObject g = GameObject.Find(path); return g == null ? null : g.GetComponent<Text>().text; }
	/// <summary> The name text of a list's first item, once the list has one (looked up without asking for a child not there yet). </summary>
	static string FirstOf(string list, string text) { Transform t = Player.At(list).transform; return t.childCount == 0 ? null : t.GetChild(0).Find(text).GetComponent<Text>().text; }

	/// <summary> Clicks, waits until the screen shows what it is waiting for, and looks at it for a frame. </summary>
	static void Click(string path, System.Func<bool> until)
	{
		Player.Click(path);
		Assert.True(Player.Until(until), path);
		EngineLoop.Frame();
	}

	/// <summary> The payment app pays the order once the program has placed it (the waiting panel shows before its reply). </summary>
	static void Pay(Player p, string mobile)
	{
		Assert.True(Player.Until(() => p.Backend.LastOrder(mobile) != null));
		// Fails the test unless the backend reports the order paid.
		Assert.True(p.Backend.MarkPaid(p.Backend.LastOrder(mobile)));
	}

	/// <summary> Opens a library, switches its all/newest filter if asked, and opens the first item once it is the one named. </summary>
	static void OpenFirstItem(string library, bool newest, string name, System.Func<bool> shows)
	{
		string list = "CanvasSpaceOverlay/panelKanTu2/AScrollToInsPrefabItem";
		Click("CanvasSpaceOverlay/panelMain/panelCenter/" + library, () => FirstOf(list, "textName") != null);
		// The filter is switched before the wait, which then looks for the named item first.
		if (newest) Player.Click("CanvasSpaceOverlay/panelKanTu2/btnJingXuan");
		Assert.True(Player.Until(() => FirstOf(list, "textName") == name));
		Click(list + "/prefabItem(Clone)", shows);
	}

	/// <summary> Personal centre → coupons → claim → the payment panel's claim-and-open → its result closed: both coupons held. </summary>
	static void ClaimCoupons()
	{
		Click("CanvasSpaceOverlay/panelMain/panelMainTitle/btnGeRenZhongXin", () => TextOf("CanvasSpaceOverlay/panelSettingGeRenZhongXin/textVip") != "");
		Click("CanvasSpaceOverlay/panelSettingGeRenZhongXin/btnYouHuiQuanGuanLi", () => Shown(Coupons + "btnLingQuan"));
		Click(Coupons + "btnLingQuan", () => TextOf(Begin + "textYingFu") != "");
		Click(Begin + "btnLingQuBingKaiTong", () => Shown("CanvasSpaceOverlay/panelZhiFu/panelZhiFuLingQuOk"));
		// The claim is complete once the yearly coupon's -50元 shows and the amount has been
		// recomputed.
		Click("CanvasSpaceOverlay/panelZhiFu/panelZhiFuLingQuOk/btnClose", () => TextOf(Begin + "textKaiNianHuiYuanYouHuiQuan") == "-50元" && TextOf(Begin + "textYingFu") != "");
	}

	[Fact]
	public void VipOffersLeadToTheContactPanel()
	{
		using (Player p = new Player())
		{
			LogIn(p, "13800000001");
			// Without a membership, a showcase item asks to open a VIP.
			OpenFirstItem("btnHunLiZhanShi", false, "星河璀璨", () => Shown("CanvasSpaceOverlay/panelTiShiOpenVIP"));
			Click("CanvasSpaceOverlay/panelTiShiOpenVIP/btnLook", () => TextOf("CanvasSpaceOverlay/panelVIP/textContent") == "开通VIP\n查看全部作品");
			Player.Click("CanvasSpaceOverlay/panelVIP/btnOpenVip");
			// Opening a VIP goes to the contact panel; no order is placed.
			Assert.True(Shown("DontDestroyOnLoadObject/CanvasShow/panelLianXiKeFu"));
			Player.Click("DontDestroyOnLoadObject/CanvasShow/panelLianXiKeFu/btnClose");
			Player.Click("CanvasSpaceOverlay/panelVIP/btnClose");
			Player.Click("CanvasSpaceOverlay/panelKanTu2/btnGoHome");
			OpenFirstItem("btnHunLiSheJi", false, "金色迎宾区", () => Shown("CanvasSpaceOverlay/panelJinXianChaoJiVIPXiaZai"));
			Player.Click("CanvasSpaceOverlay/panelJinXianChaoJiVIPXiaZai/btnOpenVip");
			Assert.True(Shown("DontDestroyOnLoadObject/CanvasShow/panelLianXiKeFu"));
		}
	}

	[Fact]
	public void YearlyPlanWithACouponAndPointsWaitsUnpaidUntilTheTestPaysThenTheProfileShowsIt()
	{
		using (Player p = new Player())
		{
			LogIn(p, "13800000002");
			Click("CanvasSpaceOverlay/panelMain/panelMainTitle/btnQianDao", () => TextOf("CanvasSpaceOverlay/panelQianDao/textLeiJiJiFen") == "累积积分：0分");
			// Checking in adds 5 points, which the order then spends.
			Click("CanvasSpaceOverlay/panelQianDao/btnQianDao", () => TextOf("CanvasSpaceOverlay/panelQianDao/textLeiJiJiFen") == "累积积分：5分");
			Player.Click("CanvasSpaceOverlay/panelQianDao/btnClose");
			ClaimCoupons();
			// 365 − the yearly coupon's 50 − 5 points.
			Assert.Equal("应付 ￥ 310", TextOf(Begin + "textYingFu"));
			Assert.True(Player.At(Begin + "togNianHuiYuan").GetComponent<Toggle>().isOn);
			Click(Begin + "btnLiJiZhiFu", () => Shown(Wait + "textShangPinMingCheng"));
			Assert.Equal("年会员", TextOf(Wait + "textShangPinMingCheng"));
			// 400 frames with the order unpaid: the waiting panel stays and the membership is
			// unchanged.
			EngineLoop.RunFrames(400);
			Assert.True(Shown(Wait + "btnClose"));
			Assert.False(Shown("CanvasSpaceOverlay/panelZhiFu/panelZhiFuGouMaiOk"));
			Assert.Equal(VipType.普通会员, UserInfo.Instance.vipType);

			Pay(p, "13800000002");
			Assert.True(Player.Until(() => TextOf("CanvasSpaceOverlay/panelZhiFu/panelZhiFuGouMaiOk/textTitle") == "年会员购买成功"));
			Assert.Equal(VipType.普通VIP, UserInfo.Instance.vipType);
			Assert.Equal(VipTimeType.年会员, UserInfo.Instance.vipTimeType);
			Player.Click("CanvasSpaceOverlay/panelZhiFu/panelZhiFuGouMaiOk/btnClose");
			Click("CanvasSpaceOverlay/panelMain/panelMainTitle/btnGeRenZhongXin", () => TextOf("CanvasSpaceOverlay/panelSettingGeRenZhongXin/textVip") == "普通VIP");
			// The expiry is 365 days from today.
			Assert.StartsWith("到期时间：" + System.DateTime.Now.AddDays(365).ToString("yyyy-MM-dd"), TextOf("CanvasSpaceOverlay/panelSettingGeRenZhongXin/textDaoQiRiQi"));
			// The points went into the order; the yearly coupon is used.
			Assert.True(Player.Until(() => TextOf("CanvasSpaceOverlay/panelSettingGeRenZhongXin/textJiFen").EndsWith("：0个")));
			Click("CanvasSpaceOverlay/panelSettingGeRenZhongXin/btnYouHuiQuanGuanLi", () => Shown(Coupons + "contentYiShiYong") && FirstOf(Coupons + "contentYiShiYong", "textMoney") == "年会员优惠券");
		}
	}

	[Fact]
	public void ATopUpChosenAfterThePlansIsTheOrderPaidAndItsBalanceShown()
	{
		using (Player p = new Player())
		{
			LogIn(p, "13800000003");
			Click("CanvasSpaceOverlay/panelMain/panelMainTitle/btnGeRenZhongXin", () => TextOf("CanvasSpaceOverlay/panelSettingGeRenZhongXin/textVip") != "");
			Click("CanvasSpaceOverlay/panelSettingGeRenZhongXin/btnYouHuiQuanGuanLi", () => Shown(Coupons + "btnLingQuan"));
			// Without a claimed coupon, the yearly plan is chosen at its full 365.
			Click(Coupons + "btnLingQuan", () => TextOf(Begin + "textYingFu") == "应付 ￥ 365");
			// Choosing a top-up turns the yearly plan off.
			StartProgram.Program.Do("toggle " + Begin + "togChongZhi1 on");
			Assert.False(Player.At(Begin + "togNianHuiYuan").GetComponent<Toggle>().isOn);
			Assert.Equal("应付 ￥ 100", TextOf(Begin + "textYingFu"));
			Click(Begin + "btnLiJiZhiFu", () => Shown(Wait + "textShangPinMingCheng"));
			Assert.Equal("充100元送10元", TextOf(Wait + "textShangPinMingCheng"));
			Pay(p, "13800000003");
			Assert.True(Player.Until(() => TextOf("CanvasSpaceOverlay/panelZhiFu/panelZhiFuGouMaiOk/textTitle") == "充值成功"));
			// The balance is 110: the 100 paid plus 10 given.
			Assert.EndsWith("110", TextOf("CanvasSpaceOverlay/panelZhiFu/panelZhiFuGouMaiOk/textTiShi"));
			// A top-up does not change the membership.
			Assert.Equal(VipType.普通会员, UserInfo.Instance.vipType);
		}
	}

	[Fact]
	public void OneProductWaitsUnpaidThenTheTestsPaymentShowsItsLink()
	{
		using (Player p = new Player())
		{
			LogIn(p, "13800000004");
			OpenFirstItem("btnHunLiSheJi", true, "蓝调舞台设计", () => CanvasSpaceOverlay.Instance.panelKanTu3.nowDescriptionOfAProduct.name == "蓝调舞台设计");
			// An unpaid single product costs 49 and opens the panel with direct payment chosen.
			Click("CanvasSpaceOverlay/panelKanTu3/btnDownShiGong", () => TextOf(Begin + "textYingFu") == "应付 ￥ 49");
			Assert.Equal("《蓝调舞台设计》", TextOf(Begin + "textName"));
			Assert.True(Player.At(Begin + "togZhiJieZhiFu").GetComponent<Toggle>().isOn);
			Click(Begin + "btnLiJiZhiFu", () => Shown(Wait + "textShangPinMingCheng"));
			Assert.Equal("《蓝调舞台设计》", TextOf(Wait + "textShangPinMingCheng"));
			EngineLoop.RunFrames(200);
			// No link is shown while the order is unpaid.
			Assert.False(Shown("CanvasSpaceOverlay/panelZhiFuOK"));

			Pay(p, "13800000004");
			Assert.True(Player.Until(() => TextOf("CanvasSpaceOverlay/panelZhiFuOK/downUrl") == "https://files.example/packages/7.zip"));
			// Paying closes the payment panel and shows the link panel instead.
			Assert.False(Shown("CanvasSpaceOverlay/panelZhiFu"));
		}
	}

	[Fact]
	public void ClaimedCouponsAreListedAsClaimedAndUsingOneOpensThePlansWithItsDiscount()
	{
		using (Player p = new Player())
		{
			LogIn(p, "13800000005");
			ClaimCoupons();
			Player.Click(Begin + "btnClose");
			Click("CanvasSpaceOverlay/panelMain/panelMainTitle/btnGeRenZhongXin", () => TextOf("CanvasSpaceOverlay/panelSettingGeRenZhongXin/textVip") != "");
			Transform claimed = GameObject.Find("CanvasSpaceOverlay/panelSettingGeRenZhongXin").transform.Find("panelYouHuiQuanGuanLi/contentYiLingQu");
			// Waits for both claimed coupons, listed month first, then year.
			Click("CanvasSpaceOverlay/panelSettingGeRenZhongXin/btnYouHuiQuanGuanLi", () => claimed.childCount == 2);
			Assert.Equal(new[] { "月会员优惠券", "年会员优惠券" }, claimed.Cast<Transform>().Select(c => c.Find("textMoney").GetComponent<Text>().text));
			Assert.Equal("立即使用", TextOf(Coupons + "contentYiLingQu/prefabOneYouHuiQuan(Clone)/btnLing"));
			// With both claimed, the claim button is gone and each coupon offers 立即使用.
			Assert.False(Shown(Coupons + "btnLingQuan"));
			Click(Coupons + "contentYiLingQu/prefabOneYouHuiQuan(Clone)/btnLing", () => TextOf(Begin + "textKaiNianHuiYuanYouHuiQuan") == "-50元");
			// Using a coupon opens the plans with both discounts shown: -50元 on the year and -5元
			// on the month.
			Assert.Equal("-5元", TextOf(Begin + "textKaiYueHuiYuanYouHuiQuan"));
			Assert.Equal("立即开通", TextOf(Begin + "btnLingQuBingKaiTong"));
		}
	}
}
