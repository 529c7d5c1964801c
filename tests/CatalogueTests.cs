// Browse a library page by page, search, filter, view an image set, play a video, favourites and albums.
using System.IO;
using System.Linq;
using System.Net.Http;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CatalogueTests
{
	/// <summary>
	/// Pager ends in '/' for joining child names; TrimEnd gives the object's own path.
	/// </summary>
	const string Library = "CanvasSpaceOverlay/panelKanTu2/", Pager = Library + "pageManager/";

	static string[] Items()
	{
		return Player.At(Library + "AScrollToInsPrefabItem").GetComponentsInChildren<OneMuLuItem>().Select(i => i.textName.text).ToArray();
	}

	/// <summary>
	/// With no names it waits for an empty list.
	/// </summary>
	static bool Listed(params string[] names) { return Player.Until(() => Items().SequenceEqual(names)); }

	static OneMuLuItem Item(string name)
	{
		// First throws when no tile has that name, failing the test at once.
		return Player.At(Library + "AScrollToInsPrefabItem").GetComponentsInChildren<OneMuLuItem>().First(i => i.textName.text == name);
	}

	/// <summary> A right click on a library tile, then the entry of the menu that click opened. </summary>
	static void MenuEntry(string tile, string entry)
	{
		// Menus open before the click are set aside so that Except leaves only the new one; Single
		// fails if the click opened none or more than one.
		AMenu[] open = Object.FindObjectsOfType<AMenu>();
		Player.Do("pointer " + Library + "AScrollToInsPrefabItem/" + tile + " right");
		AMenu menu = Object.FindObjectsOfType<AMenu>().Except(open).Single();
		Player.Press(menu.GetComponentsInChildren<OneContextMenuItem>().Single(m => m.GetComponentInChildren<Text>().text == entry));
	}

	/// <summary> Logs a new user in, lets the start-up notes come and puts them away, then opens a library from its home tile. </summary>
	static void OpenLibrary(Player p, string tile, string vip = null)
	{
		Player.LogInNewUser(p, vip: vip);
		// Two hundred frames let the start-up notes appear before they are closed.
		EngineLoop.RunFrames(200);
		foreach (string note in new[] { "panelTiShi", "panelLianXiKeFu" })
			if (GameObject.Find("DontDestroyOnLoadObject/CanvasShow/" + note)) Player.Click("DontDestroyOnLoadObject/CanvasShow/" + note + "/btnClose");
		Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/" + tile);
	}

	/// <summary>
	/// Eight tiles fill a page; the works library's ninth, 作品9号, is alone on page 2.
	/// </summary>
	static readonly string[] FirstPage = { "中式喜宴", "粉色花园", "作品15号", "作品14号", "作品13号", "作品12号", "作品11号", "作品10号" };

	[Fact]
	public void TheWorksLibraryTurnsBetweenItsTwoPagesByArrowsJumpPageButtonAndSwipe()
	{
		using (Player p = new Player())
		{
			OpenLibrary(p, "btnHunLiZuoPin", "vip1");
			Assert.True(Listed(FirstPage));
			Assert.Null(GameObject.Find(Library + "onShowHideTitle"));
			// The page buttons number the library's two pages.
			Assert.Equal(new[] { "1", "2" }, Player.At(Pager.TrimEnd('/')).GetComponentsInChildren<Text>().Where(t => t.name.StartsWith("NineText")).Select(t => t.text));
			Player.Click(Pager + "RightBtn");
			Assert.True(Listed("作品9号"));
			Player.Click(Pager + "LeftBtn");
			Assert.True(Listed(FirstPage));
			Player.Type(Pager + "InputNumber", "2");
			Assert.True(Listed("作品9号"));
			Player.Click(Pager + "NineBtn0");
			Assert.True(Listed(FirstPage));
			// A left swipe turns to the next page, like RightBtn.
			Player.Do("pointer " + Library + " swipe-left");
			Assert.True(Listed("作品9号"));
			Player.Click(Library + "btnJingXuan");
			Assert.Equal("全部", Player.At(Library + "btnJingXuan").GetComponent<Text>().text);
			Assert.True(Listed("粉色花园"));
			// A super VIP hides it; the personal centre's 找回 opens the hidden-items window, whose works list it, and shows it again.
			MenuEntry("prefabItem(Clone)", "隐藏此作品");
			Assert.True(Player.Until(() => Player.Tip == "隐藏成功！") && Listed());
			Player.Click(Library + "btnGoHome");
			Player.Click("CanvasSpaceOverlay/panelMain/panelMainTitle/btnGeRenZhongXin");
			Player.Click("CanvasSpaceOverlay/panelSettingGeRenZhongXin/btnZhaoHui");
			Player.Click(Library + "onShowHideTitle/btnOnShowUserHideItemTu");
			Assert.True(Listed("粉色花园"));
			MenuEntry("prefabItem(Clone)", "显示此作品");
			Assert.True(Player.Until(() => Player.Tip == "显示成功！") && Listed());
			Player.Click(Library + "onShowHideTitle/btnOnShowUserHideItemClose");
			// Two close clicks are needed before the library itself is gone.
			Player.Click(Library + "onShowHideTitle/btnOnShowUserHideItemClose");
			Assert.Null(GameObject.Find(Library.TrimEnd('/')));
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiZuoPin");
			// The shown-again work is back in the library.
			Assert.True(Player.Until(() => Items().Contains("粉色花园")));
		}
	}

	[Fact]
	public void AnEllipsisWhoseSevenPageJumpPassesTheLastPageOpensTheLastPage()
	{
		using (Player p = new Player())
		{
			OpenLibrary(p, "btnHunLiZuoPin", "vip1");
			Assert.True(Listed(FirstPage));
			// Eighty works of the member's own: ten pages of eight in the 本地 view.
			using (HttpClient http = new HttpClient())
				for (int i = 0; i < 80; i++)
				{
					HttpRequestMessage add = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1:" + p.Backend.Port + "/api/product/add?category=" + System.Uri.EscapeDataString("婚礼作品图库") + "&name=w" + i + "&accessToken=" + UserInfo.Instance.accessToken);
					add.Headers.Host = "test.backend.example";
					http.Send(add);
				}
			Player.Click(Library + "btnBenDi");
			PanelPageManager pager = Player.At(Pager.TrimEnd('/')).GetComponent<PanelPageManager>();
			// Nine page slots: with ten pages, slot 7 is an ellipsis and slot 8 is page 10.
			Assert.True(Player.Until(() => pager.NineText[7].text == "..." && pager.NineText[8].text == "10"));
			Player.Click(Pager + "NineBtn3");
			// Slot 3 holds page 4.
			Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance.panelKanTu2.nowOneReturnedData.data.page == "4"));
			// Seven pages on from page 4 would pass page 10: the ellipsis opens page 10.
			Player.Click(Pager + "NineBtn7");
			Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance.panelKanTu2.nowOneReturnedData.data.page == "10"));
			// AskPage follows the jump to the last page.
			Assert.Equal(10, pager.AskPage);
		}
	}

	[Fact]
	public void AnOrdinaryUserPastTheFreeLoginsIsStoppedAtThePageLimit()
	{
		using (Player p = new Player())
		{
			// Only registered here: the thirty log-ins must come before this client's own so the
			// limit applies to its session.
			AccountTests.Register(p, "13800000002", "示例婚庆公司", "secret1");
			// Thirty log-ins from elsewhere use up the free ones.
			using (HttpClient http = new HttpClient())
				for (int i = 0; i < 30; i++)
				{
					HttpRequestMessage login = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1:" + p.Backend.Port + "/api/user/login?mobile=13800000002&password=secret1");
					login.Headers.Host = "test.backend.example";
					http.Send(login);
				}
			Player.Click("CanvasStart/panelLogin/btnLogin");
			Assert.True(Player.Until(() => UserInfo.Instance.isXianZhiChaKan));
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiZuoPin");
			Assert.True(Listed(FirstPage));
			Player.Click(Pager + "RightBtn");
			Assert.True(Player.At("CanvasSpaceOverlay/panelTiShiOpenVIP").activeSelf);
			// The refused turn leaves the page where it was.
			Assert.Equal(1, Player.At(Pager).GetComponent<PanelPageManager>().AskPage);
		}
	}

	[Fact]
	public void SearchFindsAnItemByNameNoneForAWordNoItemHasAndThePopularKeywordsSearchToo()
	{
		using (Player p = new Player())
		{
			Player.LogInNewUser(p);
			const string title = "CanvasSpaceOverlay/panelMain/panelMainTitle/";
			Player.Type(title + "inputSouSuo", "粉色花园");
			Player.Click(title + "btnSouSuo");
			Assert.True(Listed("粉色花园"));
			Player.Type(title + "inputSouSuo", "没有的词");
			Player.Click(title + "btnSouSuo");
			Assert.True(Listed());
			Player.Do("pointer " + title + "inputSouSuo select");
			Transform chips = Player.At("CanvasSpaceOverlay/panelDaJiaDouZaiSou/content").transform;
			// Five popular keywords come up when the search box is selected.
			Assert.True(Player.Until(() => chips.childCount == 5));
			Player.Press(chips.Cast<Transform>().First(c => c.GetComponentInChildren<Text>().text == "中式"));
			Assert.True(Listed("中式喜宴"));
		}
	}

	[Fact]
	public void FilteringByColourNarrowsTheLibraryAndAllBringsItBack()
	{
		using (Player p = new Player())
		{
			OpenLibrary(p, "btnHunLiZuoPin");
			Assert.True(Listed(FirstPage));
			Player.Click(Library + "btnShaiXuan");
			Player.Press(Player.At("CanvasSpaceOverlay/panelShaiXuan/groupYanSe").transform.Cast<Transform>().First(t => t.GetComponentInChildren<Text>().text == "粉色"));
			Player.Click("CanvasSpaceOverlay/panelShaiXuan/btnOk");
			Assert.True(Listed("粉色花园", "作品14号", "作品10号"));
			// While filtered, the button reads 全部; its next click clears the filter.
			Assert.Equal("全部", Player.At(Library + "btnShaiXuan").GetComponent<Text>().text);
			Player.Click(Library + "btnShaiXuan");
			Assert.True(Listed(FirstPage));
		}
	}

	[Fact]
	public void AnImageSetStepsThroughItsPicturesAndShowsFullScreenUnderTheCompanyWatermark()
	{
		using (Player p = new Player())
		{
			OpenLibrary(p, "btnHunLiZuoPin");
			Assert.True(Listed(FirstPage));
			Player.Press(Item("粉色花园"));
			PanelkanTu3 viewer = CanvasSpaceOverlay.Instance.panelKanTu3;
			// The test pictures are told apart by texture width: the first is 1 pixel wide, the
			// second 2.
			Assert.True(Player.Until(() => viewer.scrollButtom.content.Cast<Transform>().Select(t => t.GetComponent<DisplayUGUI>()._defaultTexture.width).SequenceEqual(new[] { 1, 2 })));
			Assert.Equal("示例婚庆公司", viewer.shuiYin.text);
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnRight");
			Assert.Equal(2, viewer.bigImage._defaultTexture.width);
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnLeft");
			Assert.Equal(1, viewer.bigImage._defaultTexture.width);
			Player.Press(viewer.scrollButtom.content.GetChild(1));
			Assert.Equal(2, viewer.bigImage._defaultTexture.width);
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnQuanPing");
			Assert.Equal("示例婚庆公司", Player.At("CanvasSpaceOverlay/panelKanTuQuanPing/shuiYin").GetComponent<Text>().text);
			Player.Click("CanvasSpaceOverlay/panelKanTuQuanPing/btnRight");
			// Right from the second picture wraps round to the first.
			Assert.Equal(1, viewer.bigImage._defaultTexture.width);
			Player.Click("CanvasSpaceOverlay/panelKanTuQuanPing/btnClose");
			Assert.False(CanvasSpaceOverlay.Instance.panelKanTuQuanPing.gameObject.activeSelf);
			// Closing full screen puts the big image back beside the viewer's arrows.
			Assert.Equal(viewer.bigImage.transform.parent, viewer.btnRight.transform.parent);
			// The viewer's star: into the default album, and out again.
			Player.Press(viewer.btnShouCang);
			PanelShouCang albums = CanvasSpaceOverlay.Instance.panelShouCang;
			Assert.True(Player.Until(() => albums.prefabItemParent.GetComponentsInChildren<OneShouCangItem>().Any(a => a.input.text == "默认")));
			Player.Press(albums.prefabItemParent.GetComponentsInChildren<OneShouCangItem>().First(a => a.input.text == "默认"));
			Assert.True(Player.Until(() => viewer.btnShouCang.GetComponent<Text>().text == "已收藏" && Item("粉色花园").nowDescriptionOfAProduct.is_collect == 1));
			Player.Press(viewer.btnShouCang);
			Assert.True(Player.Until(() => viewer.btnShouCang.GetComponent<Text>().text == "收藏" && Item("粉色花园").nowDescriptionOfAProduct.is_collect == 0));
			// After full screen and back, the next image set's one thumbnail is in the strip, once.
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnClose");
			Player.Press(Item("中式喜宴"));
			Assert.True(Player.Until(() => viewer.nowDescriptionOfAProduct.name == "中式喜宴" && viewer.scrollButtom.content.childCount == 1));
			// The strip holds no nested scroll view left over from the full-screen round trip.
			Assert.Empty(viewer.scrollButtom.content.GetComponentsInChildren<ScrollRect>(true));
		}
	}

	[Fact]
	public void AVideoPlaysPausesSeeksGoesFullScreenAndIsCachedAfterItsFirstPlay()
	{
		using (Player p = new Player())
		{
			OpenLibrary(p, "btnHunLiShiPin");
			Assert.True(Listed("城堡童话", "草坪誓言"));
			Player.Press(Item("草坪誓言"));
			PanelBoFangQi player = CanvasSpaceOverlay.Instance.panelBoFangQi;
			// "00:10" is the video's length, ten seconds.
			Assert.True(Player.Until(() => player.textEndTime.text == "00:10"));
			string bo = "CanvasSpaceOverlay/panelKanTu3/panelVideo3/boFangQiJia/panelBoFangQi/";
			Player.Click(bo + "btnPlay");
			Assert.True(Player.Until(() => player.textStartTime.text == "00:01"));
			Player.Click(bo + "btnPlay");
			Assert.False(player.media.Control.IsPlaying());
			Player.Do("slide " + bo + "sliderJinDu 0.5");
			// The slider at 0.5 of ten seconds seeks to 5000 ms.
			Assert.Equal(5000f, player.media.Control.GetCurrentTimeMs());
			Player.Click(bo + "btnQuanPing");
			Assert.Equal(CanvasSpaceOverlay.Instance.transform, player.transform.parent);
			Player.Click("CanvasSpaceOverlay/panelBoFangQi/btnQuanPing");
			Assert.Equal(CanvasSpaceOverlay.Instance.panelKanTu3.panelVideo3.boFangQiJia, player.transform.parent);
			string cached = Application.persistentDataPath + "/5";
			Assert.True(Player.Until(() => File.Exists(cached)));
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnClose");
			Assert.False(player.gameObject.activeSelf);
			Player.Press(Item("草坪誓言"));
			// The second play takes the cached file rather than the remote one.
			Assert.True(Player.Until(() => player.media.m_VideoPath == cached));
			// Its related images hide the favourite button; the close button leads back to the video, and the button is back.
			PanelkanTu3 viewer = CanvasSpaceOverlay.Instance.panelKanTu3;
			Assert.True(Player.Until(() => viewer.btnXiangGuan.GetComponent<Text>().text == "相关图片" && viewer.btnShouCang.gameObject.activeSelf));
			Player.Press(viewer.btnXiangGuan);
			Assert.False(viewer.btnShouCang.gameObject.activeSelf);
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnClose");
			Assert.True(viewer.btnShouCang.gameObject.activeSelf && viewer.btnShouCang.targetGraphic.gameObject.activeSelf);
		}
	}

	[Fact]
	public void AFavouriteGoesIntoANewAlbumIsListedMovedAndRemoved()
	{
		using (Player p = new Player())
		{
			OpenLibrary(p, "btnHunLiZuoPin");
			Assert.True(Listed(FirstPage));
			// A long press on an item stars it: the album picker opens.
			Player.Do("pointer " + Library + "AScrollToInsPrefabItem/prefabItem(Clone)[1] long");
			PanelShouCang albums = CanvasSpaceOverlay.Instance.panelShouCang;
			Assert.True(Player.Until(() => albums.gameObject.activeSelf && albums.prefabItemParent.GetComponentsInChildren<OneShouCangItem>().Length == 1));
			Assert.Equal("请选择收藏的位置", albums.textTitle.text);
			Player.Click("CanvasSpaceOverlay/panelShouCang/btnAddZhuanji");
			Player.Type("CanvasSpaceOverlay/canvasMatch1/panelInput(Clone)/input", "婚礼精选");
			Player.Click("CanvasSpaceOverlay/canvasMatch1/panelInput(Clone)/btnOk");
			// The albums listed (the view-all button that heads the list is none).
			System.Func<OneShouCangItem[]> listed = () => albums.prefabItemParent.GetComponentsInChildren<OneShouCangItem>().Where(a => a.name.EndsWith("(Clone)")).ToArray();
			System.Func<string, OneShouCangItem> album = name => listed().FirstOrDefault(a => a.input.text == name);
			System.Func<string[]> names = () => listed().Select(a => a.input.text).ToArray();
			Assert.True(Player.Until(() => album("婚礼精选") != null));
			Player.Press(album("婚礼精选"));
			Assert.True(Player.Until(() => !albums.gameObject.activeSelf && Item("粉色花园").nowDescriptionOfAProduct.is_collect == 1));
			// The favourites, then the new album, list it.
			Player.Click(Library + "btnShouCang");
			Assert.True(Listed("粉色花园"));
			Player.Click(Library + "btnChaKanZhuanJi");
			Assert.True(Player.Until(() => album("婚礼精选") != null));
			Player.Click("CanvasSpaceOverlay/panelShouCang/btnBianJiZhuanji");
			// The default album can be neither deleted nor renamed.
			Assert.False(album("默认").btnDelete.gameObject.activeSelf || album("默认").input.interactable);
			Assert.True(album("婚礼精选").btnDelete.gameObject.activeSelf && album("婚礼精选").input.interactable);
			Player.Click("CanvasSpaceOverlay/panelShouCang/btnBianJiZhuanji");
			Player.Press(album("婚礼精选"));
			Assert.True(Player.Until(() => !albums.gameObject.activeSelf) && Listed("粉色花园"));
			// Moved through the item's right-click menu to the default album, and back with a second menu.
			foreach (string to in new[] { "默认", "婚礼精选" })
			{
				MenuEntry("prefabItem(Clone)", "将此作品移动到其他专辑");
				// The move picker lists only the album the work is not in.
				Assert.True(Player.Until(() => albums.gameObject.activeSelf && names().SequenceEqual(new[] { to })));
				Player.Press(album(to));
				// The album being viewed is empty once its one work has moved.
				Assert.True(Listed());
				// The emptied album leaves the picker open (its close waits for a listing with items): closed by hand.
				Player.Click("CanvasSpaceOverlay/panelShouCang/btnClose");
				Player.Click(Library + "btnChaKanZhuanJi");
				Assert.True(Player.Until(() => album(to) != null));
				Player.Press(album(to));
				Assert.True(Player.Until(() => !albums.gameObject.activeSelf) && Listed("粉色花园"));
			}
			// The star on a favourite removes it.
			Player.Press(Item("粉色花园").btnShouCang);
			Assert.True(Listed());
			// In edit mode the new album is renamed, then deleted.
			Player.Click(Library + "btnChaKanZhuanJi");
			Assert.True(Player.Until(() => names().SequenceEqual(new[] { "默认", "婚礼精选" })));
			Player.Click("CanvasSpaceOverlay/panelShouCang/btnBianJiZhuanji");
			InputField name = album("婚礼精选").input;
			name.text = "精选二";
			// Setting text does not end the edit, so onEndEdit is raised by hand to save the name.
			name.onEndEdit.Invoke(name.text);
			Assert.True(Player.Until(() => Player.At("DontDestroyOnLoadObject/CanvasShow/panelTiShi/tishi").GetComponent<Text>().text == "修改成功！"));
			Player.Press(album("精选二").btnDelete);
			// Deleting an album asks for confirmation first.
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			Assert.True(Player.Until(() => names().SequenceEqual(new[] { "默认" })));
		}
	}
}
