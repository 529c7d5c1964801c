// Downloads and sharing, source files, file libraries, local works, backup and restore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FilesTests
{
	/// <summary>
	/// Every login in this class registers this one number, and the backend hooks find the account
	/// by it.
	/// </summary>
	const string Mobile = "13800000002";

	/// <summary> Registers and logs in; vip (status, daily limit) is set by the backend's test hook before logging in. </summary>
	static void LogIn(Player p, string vip = null, int dayLimit = 5)
	{
		AccountTests.Register(p, Mobile, "示例婚庆公司", "secret1");
		if (vip != null) p.Backend.SetVip(p.Backend.UserId(Mobile), vip, 365, dayLimit);
		Player.Click("CanvasStart/panelLogin/btnLogin");
		// The main screen shows the user's own data: the profile, and with it the membership, has come.
		Assert.True(Player.Until(() => SceneManager.GetActiveScene().name == "MainMobile" && CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.textGongSiXinXi.text != ""));
		EngineLoop.RunFrames(50);
	}

	/// <summary>
	/// Callers set a pick just before the click that opens a picker and clear it in a finally, so
	/// no later picker in the same process finds it. Several paths in one pick stand for a
	/// multi-select.
	/// </summary>
	static void Pick(params string[] paths) { Environment.SetEnvironmentVariable("UNITY_STANDIN_PICK", string.Join(Path.PathSeparator, paths)); }


	/// <summary> What the shell stand-in has opened (its type shares its name with the runtime's Process). </summary>
	static List<string> Opened() { return (List<string>)typeof(PanelFileList).Assembly.GetType("System.Diagnostics.Process").GetField("Opened").GetValue(null); }

	/// <summary> Waits until the object shows and a frame is drawn with it (its Start has run). </summary>
	static void Shown(string path)
	{
		Assert.True(Player.Until(() => GameObject.Find(path) != null), path);
		EngineLoop.Frame();
	}

	/// <summary> The question the download dialog asks once it shows. </summary>
	static string Question()
	{
		Shown("CanvasSpaceOverlay/panelSelectDown");
		return Player.At("CanvasSpaceOverlay/panelSelectDown/textTiShi").GetComponent<Text>().text;
	}

	/// <summary>
	/// Null while the list is still loading, so callers wait on it with Until before pressing.
	/// </summary>
	internal static OneMuLuItem Item(string name) { return UnityEngine.Object.FindObjectsOfType<OneMuLuItem>().FirstOrDefault(i => i.textName.text == name); }

	[Fact]
	public void SuperVipSavesAnImageSetAndSharesADesignWithinTheDailyQuotaTheBackendKeeps()
	{
		using (Player p = new Player())
		{
			LogIn(p, "vip1", 1);
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiZuoPin");
			Assert.True(Player.Until(() => Item("粉色花园") != null));
			Player.Press(Item("粉色花园").btnDown);
			Assert.Equal("您今天已下载0次了!\n您今天还可以下载1次", Question());
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			string gallery = Path.Combine(Application.persistentDataPath, "Gallery", "粉色花园");
			// Waits for both files, not just the folder, before any bytes are read.
			Assert.True(Player.Until(() => Directory.Exists(gallery) && Directory.GetFiles(gallery).Length == 2));
			// Sorted by path and compared in order with the two shipped images, so the saved names
			// must sort the same way 3-1 and 3-2 do.
			Assert.Equal(new[] { "3-1.jpg", "3-2.jpg" }.Select(k => Player.Shipped("storage.example/catalogue/works/" + k)), Directory.GetFiles(gallery).OrderBy(f => f).Select(File.ReadAllBytes));

			Player.Click("CanvasSpaceOverlay/panelKanTu2/btnGoHome");
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiSheJi");
			Assert.True(Player.Until(() => Item("蓝调舞台设计") != null));
			Player.Press(Item("蓝调舞台设计"));
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnFenXiang");
			// The image-set download already drew on the same daily count. With a limit of 1, the
			// share dialog reports one use and none left.
			Assert.Equal("您今天已分享效果图1次了!\n您今天还可以分享效果图0次", Question());
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			// Confirming with nothing left closes the download panel without opening the share
			// panel.
			Assert.True(Player.Until(() => GameObject.Find("CanvasSpaceOverlay/panelDownImageOrVideo") == null));
			Assert.Null(GameObject.Find("CanvasSpaceOverlay/panelShare"));

			// The limit is raised on the backend alone, with no new login. The next ask showing
			// one left proves the count is read afresh each time.
			p.Backend.SetVip(p.Backend.UserId(Mobile), "vip1", 1, 2);
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnFenXiang");
			Assert.EndsWith("还可以分享效果图1次", Question());
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			Shown("CanvasSpaceOverlay/panelShare");
			Player.Click("CanvasSpaceOverlay/panelShare/btnWechat");
			NativeShare shared = NativeShare.Shared.Last();
			Assert.Equal(new[] { "com.tencent.mm" }, shared.Targets);
			// 蓝调舞台设计 is design 7, so the shared file must be that design's image.
			Assert.Equal(Player.Shipped("storage.example/catalogue/design/7.jpg"), File.ReadAllBytes(shared.Files.Single()));
		}
	}

	[Fact]
	public void SourceFilesGoToPurchaseWhenUnpaidAreRefusedOverQuotaAndGiveLinkAndCodeToAVip()
	{
		using (Player p = new Player())
		{
			LogIn(p);
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiSheJi");
			Assert.True(Player.Until(() => Item("蓝调舞台设计") != null));
			Player.Press(Item("蓝调舞台设计"));
			// The download button acts on the product the panel has loaded, so the click waits for
			// id 7.
			Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance.panelKanTu3.nowDescriptionOfAProduct?.id == 7));
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnDownShiGong");
			// Without a membership, a source file leads to the payment panel.
			Shown("CanvasSpaceOverlay/panelZhiFu");
			Player.Click("CanvasSpaceOverlay/panelZhiFu/btnClose");

			// A yearly VIP with the month's downloads used up, then with one left today; the personal centre refreshes the membership.
			p.Backend.SetVip(p.Backend.UserId(Mobile), "vip2", 365, 0, 0);
			Player.Click("CanvasSpaceOverlay/panelMain/panelMainMenu/btnSetting");
			// Waits until the refreshed membership has arrived; clicking sooner would test the old
			// one.
			Assert.True(Player.Until(() => UserInfo.Instance.vipTimeType == VipTimeType.年会员));
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnDownShiGong");
			Assert.True(Player.Until(() => Player.Tip == "您的下载次数已达上限"), Player.Tip);
			// Over quota, the tip offers buying this one plan instead.
			Assert.Equal("单独购买此套方案", Player.At("DontDestroyOnLoadObject/CanvasShow/panelTiShi/btnDoSomeThing").GetComponent<Text>().text);
			Player.Click("DontDestroyOnLoadObject/CanvasShow/panelTiShi/btnClose");
			p.Backend.SetVip(p.Backend.UserId(Mobile), "vip2", 1, 1);
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnDownShiGong");
			Assert.Equal("您今天已下载0次了!\n您今天还可以下载1次", Question());
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			Shown("CanvasSpaceOverlay/panelZhiFuOK");
			Assert.Equal("《蓝调舞台设计》", Player.At("CanvasSpaceOverlay/panelZhiFuOK/zhifuOkTitle").GetComponent<Text>().text);
			Assert.Equal("https://files.example/packages/7.zip", Player.At("CanvasSpaceOverlay/panelZhiFuOK/downUrl").GetComponent<Text>().text);
			// The extraction code is not fixed, so only its presence is checked.
			Assert.False(string.IsNullOrEmpty(Player.At("CanvasSpaceOverlay/panelZhiFuOK/downTiQuMa").GetComponent<Text>().text));
		}
	}

	/// <summary> Two images and a cover made by the test, as files a person picks. </summary>
	static string[] Pictures(Player p)
	{
		string[] files = { Path.Combine(p.DataDir, "cover.png"), Path.Combine(p.DataDir, "a.png"), Path.Combine(p.DataDir, "b.png") };
		// Widths 2, 3 and 4 give three PNGs that differ, so byte comparisons tell the cover from
		// each image.
		for (int i = 0; i < files.Length; i++) File.WriteAllBytes(files[i], new Texture2D(i + 2, 2).EncodeToPNG());
		return files;
	}

	/// <summary> In the works library (or its 本地 view): new work, the name, the cover and two images picked, saved. </summary>
	static void NewWork(string[] pictures, string name, bool local = false)
	{
		Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiZuoPin");
		Assert.True(Player.Until(() => Item("粉色花园") != null));
		if (local)
		{
			Player.Click("CanvasSpaceOverlay/panelKanTu2/btnBenDi");
			// Waits until the cloud items are gone and the count reads 0, so the new work is the
			// view's only one.
			Assert.True(Player.Until(() => Item("粉色花园") == null && CanvasSpaceOverlay.Instance.panelKanTu2.nowOneReturnedData.data.allNum == 0));
		}
		Player.Click("CanvasSpaceOverlay/panelKanTu2/btnAddLocal");
		// Only a free user is asked where to save. Choosing local leads to the same form a member
		// gets straight away.
		if (UserInfo.Instance.softwareVersion == ThisSoftwareVersion.Free)
		{
			Shown("CanvasSpaceOverlay/panelSelectShangChuanYunDuan");
			Player.Click("CanvasSpaceOverlay/panelSelectShangChuanYunDuan/btnBenBi");
		}
		Shown("CanvasSpaceOverlay/panelLocalChanPin");
		Player.Type("CanvasSpaceOverlay/panelLocalChanPin/inputName", name);
		try
		{
			// Each pick is set before the button that opens its picker: one file for the cover,
			// then two for the images in the order they are numbered.
			Pick(pictures[0]);
			Player.Click("CanvasSpaceOverlay/panelLocalChanPin/btnFengMian");
			Pick(pictures[1], pictures[2]);
			Player.Click("CanvasSpaceOverlay/panelLocalChanPin/btnUp");
		}
		finally { Pick(); }
		Player.Click("CanvasSpaceOverlay/panelLocalChanPin/btnOk");
	}

	[Fact]
	public void FreeUserSavesALocalWorkWithItsCoverAndTwoImagesIntoLocalWork()
	{
		using (Player p = new Player())
		{
			string[] pictures = Pictures(p);
			LogIn(p);
			NewWork(pictures, "我的作品");
			string folder = Path.Combine(Application.streamingAssetsPath, "LocalWork", "1_我的作品");
			// The description is waited on before any image is read.
			Assert.True(Player.Until(() => File.Exists(Path.Combine(folder, "description.json"))));
			Assert.Equal(File.ReadAllBytes(pictures[0]), File.ReadAllBytes(Path.Combine(folder, "FengMian.png")));
			Assert.Equal(File.ReadAllBytes(pictures[1]), File.ReadAllBytes(Path.Combine(folder, "0_Image.png")));
			// Images are numbered from 0 in picking order. The description holds these names
			// relative to the folder, not full paths.
			Assert.Equal(File.ReadAllBytes(pictures[2]), File.ReadAllBytes(Path.Combine(folder, "1_Image.png")));
			Assert.Equal(new[] { "0_Image.png", "1_Image.png" }, LitJson.JsonMapper.ToObject<OneImageOrVideoUrl[]>(File.ReadAllText(Path.Combine(folder, "description.json"))).Select(u => u.url));
			Assert.Null(GameObject.Find("CanvasSpaceOverlay/panelLocalChanPin"));
		}
	}

	/// <summary> The user's own works as the backend lists them. </summary>
	static JsonArray MyWorks(Player p)
	{
		using (HttpClient http = new HttpClient())
		{
			HttpRequestMessage rq = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1:" + p.Backend.Port + "/api/product/index?personal=1&accessToken=" + UserInfo.Instance.accessToken);
			rq.Headers.Host = "test.backend.example";
			return JsonNode.Parse(http.Send(rq).Content.ReadAsStringAsync().Result)["data"]["list"].AsArray();
		}
	}

	/// <summary> The bytes a stored URL points at on the file host. </summary>
	static byte[] Hosted(Player p, JsonNode url)
	{
		return File.ReadAllBytes(Path.Combine(p.Backend.FilesDir, "files.example", url.GetValue<string>().TrimStart('/')));
	}

	[Fact]
	public void SuperVipUploadsAWorkThenListsOpensAndDeletesItInTheLocalView()
	{
		using (Player p = new Player())
		{
			string[] pictures = Pictures(p);
			LogIn(p, "vip1");
			// A new member's first work, made in the 本地 view of an own library that is still empty, is listed there.
			NewWork(pictures, "云端作品", true);
			Assert.True(Player.Until(() => GameObject.Find("CanvasSpaceOverlay/panelLocalChanPin") == null));
			// Single also proves nothing else was listed as the user's own.
			JsonNode work = MyWorks(p).Single();
			Assert.Equal("云端作品", work["name"].GetValue<string>());
			Assert.Equal("婚礼作品图库", work["category"].GetValue<string>());
			Assert.Equal(File.ReadAllBytes(pictures[0]), Hosted(p, work["image"]));
			Assert.Equal(new[] { File.ReadAllBytes(pictures[1]), File.ReadAllBytes(pictures[2]) }, work["images"].AsArray().Select(u => Hosted(p, u)));

			Func<OneLocalMuLuItem> listed = () => UnityEngine.Object.FindObjectsOfType<OneLocalMuLuItem>().FirstOrDefault(i => i.textName.text == "云端作品");
			Assert.True(Player.Until(() => listed() != null));
			// The row's Start must have run before it is pressed.
			EngineLoop.Frame();
			Player.Press(listed());
			Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance.panelKanTu3.nowDescriptionOfAProduct?.name == "云端作品"));
			// Two images: the cover is not counted among them.
			Assert.Equal(2, CanvasSpaceOverlay.Instance.panelKanTu3.nowOneImageOrVideoUrls.Count);
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnClose");
			Player.Press(listed().btnDelete);
			Assert.Equal("确定要删除吗？", Question());
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			Assert.True(Player.Until(() => listed() == null));
			// Deleting in the local view removes the work from the backend too.
			Assert.Empty(MyWorks(p));
		}
	}

	[Fact]
	public void APlanRemovedFromAWorkLeftUnsavedStaysWhenAnotherWorkIsSaved()
	{
		using (Player p = new Player())
		{
			string[] pictures = Pictures(p);
			LogIn(p, "vip1");
			// A work of the member's own with one plan file linked to it.
			using (HttpClient http = new HttpClient())
			{
				Func<string, JsonNode> post = call =>
				{
					// The token is joined with '&', so every call passed in must carry its own
					// query string.
					HttpRequestMessage rq = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1:" + p.Backend.Port + "/api/" + call + "&accessToken=" + UserInfo.Instance.accessToken);
					rq.Headers.Host = "test.backend.example";
					return JsonNode.Parse(http.Send(rq).Content.ReadAsStringAsync().Result)["data"];
				};
				// The inner call runs first, and the new work's id links the plan file to it.
				post("material/add?type=1&name=plan.pdf&url=/sync/plan.pdf&id=" + post("product/add?name=old&category=" + Uri.EscapeDataString("婚礼作品图库"))["id"]);
			}
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiZuoPin");
			Player.Click("CanvasSpaceOverlay/panelKanTu2/btnBenDi");
			Func<OneLocalMuLuItem> listed = () => UnityEngine.Object.FindObjectsOfType<OneLocalMuLuItem>().FirstOrDefault(i => i.textName.text == "old");
			Assert.True(Player.Until(() => listed() != null));
			Player.Press(listed().btnEdit);
			Func<OneUpWenDangItem> plan = () => CanvasSpaceOverlay.Instance.panelLocalChanPin.ceHuaParent.GetComponentsInChildren<OneUpWenDangItem>().FirstOrDefault();
			Assert.True(Player.Until(() => plan() != null));
			EngineLoop.Frame();
			// The plan is removed, then the edit is closed without saving.
			Player.Press(plan().btnDelete);
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			// Closing here must not save the edit.
			Player.Click("CanvasSpaceOverlay/panelLocalChanPin/btnClose");
			Player.Click("CanvasSpaceOverlay/panelKanTu2/btnGoHome");
			NewWork(pictures, "new");
			Assert.True(Player.Until(() => MyWorks(p).Count == 2 && GameObject.Find("CanvasSpaceOverlay/panelLocalChanPin") == null));
			// Saving another work must not carry over the unsaved removal, so old keeps its one
			// plan.
			Assert.Single(MyWorks(p).Single(w => w["name"].GetValue<string>() == "old")["fang_an"].AsArray());
		}
	}

	/// <summary> A work saved locally before the user became a super VIP, who then logs in and is asked what to do with it. </summary>
	static string[] LocalWorkThenVipLogIn(Player p)
	{
		string[] pictures = Pictures(p);
		// The folder exists before login, so the program finds it when the membership is first
		// seen.
		string work = Path.Combine(Application.streamingAssetsPath, "LocalWork", "1_旧作品");
		Directory.CreateDirectory(work);
		File.Copy(pictures[0], Path.Combine(work, "FengMian.png"));
		File.Copy(pictures[1], Path.Combine(work, "0_Image.png"));
		File.Copy(pictures[2], Path.Combine(work, "1_Image.png"));
		// The description is in the same form the program writes for a local work.
		File.WriteAllText(Path.Combine(work, "description.json"), "[{\"url\":\"0_Image.png\"},{\"url\":\"1_Image.png\"}]");
		LogIn(p, "vip1");
		Assert.StartsWith("恭喜您开通VIP成功!", Question());
		return pictures;
	}

	[Fact]
	public void AfterBecomingVipLocalWorksAreSyncedToTheCloudAndMovedToTheBackup()
	{
		using (Player p = new Player())
		{
			string[] pictures = LocalWorkThenVipLogIn(p);
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			// Syncing moves the folder into the backup; one directory there marks it done.
			Assert.True(Player.Until(() => Directory.GetDirectories(Path.Combine(Application.streamingAssetsPath, "LocalWorkBackup")).Length == 1));
			JsonNode work = MyWorks(p).Single();
			Assert.Equal("旧作品", work["name"].GetValue<string>());
			Assert.Equal(File.ReadAllBytes(pictures[0]), Hosted(p, work["image"]));
			// The folder is listed in the file system's order, which Windows gives by name and Linux does not.
			Assert.Equal(new[] { pictures[1], pictures[2] }.Select(File.ReadAllBytes).Select(Convert.ToBase64String).OrderBy(b => b), work["images"].AsArray().Select(u => Convert.ToBase64String(Hosted(p, u))).OrderBy(b => b));
			// Nothing is left in LocalWork once synced.
			Assert.Empty(Directory.GetDirectories(Path.Combine(Application.streamingAssetsPath, "LocalWork")));
		}
	}

	[Fact]
	public void AfterBecomingVipLocalWorksAreExportedToAFolderWithReadableNames()
	{
		using (Player p = new Player())
		{
			string[] pictures = LocalWorkThenVipLogIn(p);
			string target = Path.Combine(p.DataDir, "export");
			Directory.CreateDirectory(target);
			// The picker chooses the export's target folder.
			Pick(target);
			try { Player.Click("CanvasSpaceOverlay/panelSelectDown/btnNo"); }
			finally { Pick(); }
			Assert.True(Player.Until(() => Directory.GetDirectories(Path.Combine(Application.streamingAssetsPath, "LocalWork")).Length == 0));
			// The export makes one folder of its own in the target, and in it a folder named
			// without the 1_ prefix.
			string exported = Path.Combine(Directory.GetDirectories(target).Single(), "旧作品");
			Assert.Equal(File.ReadAllBytes(pictures[0]), File.ReadAllBytes(Path.Combine(exported, "封面.png")));
			// FengMian becomes 封面, and 0_Image and 1_Image become 图片_1 and 图片_2, numbered from 1.
			// Ordinal sorting keeps the order fixed across cultures.
			Assert.Equal(new[] { "图片_1.png", "图片_2.png", "封面.png" }, Directory.GetFiles(exported).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
			// Then the export's folder opens.
			Assert.True(Player.Until(() => Opened().LastOrDefault() == Directory.GetDirectories(target).Single()), string.Join(",", Opened()));
		}
	}

	/// <summary> Opens the office-document library and double-taps into a folder; the row of the named file. </summary>
	static OneFileForListItem OpenDocument(string folder, string name)
	{
		Player.Click("CanvasSpaceOverlay/panelMain/panelMainMenu/btnBanGongWenDang");
		Func<string, OneFileForListItem> row = n => UnityEngine.Object.FindObjectsOfType<OneFileForListItem>().FirstOrDefault(r => r.textFileName.text == n);
		Assert.True(Player.Until(() => row(folder) != null));
		// Rows are clones sharing one name, so the folder row is addressed by its sibling index.
		Player.Do("pointer CanvasSpaceOverlay/panelFileList/fileParent/prefabOneFile(Clone)[" + row(folder).transform.GetSiblingIndex() + "] double");
		return row(name);
	}

	[Fact]
	public void DocumentIsDownloadedIntoItsFolderAndOfferedAgainOnlyAfterItsMd5Changes()
	{
		using (Player p = new Player())
		{
			string stored = Path.Combine(p.Backend.FilesDir, "files.example", "sync", "quote.xlsx");
			// The served name and the local name differ; the file lands under the library folder
			// it is listed in.
			string local = Path.Combine(Application.streamingAssetsPath, "OfficeDocuments", "模板", "报价单模板.xlsx");
			Directory.CreateDirectory(Path.GetDirectoryName(stored));
			File.WriteAllText(stored, "报价 v1");
			LogIn(p);
			OneFileForListItem row = OpenDocument("模板", "报价单模板.xlsx");
			// Nothing has been downloaded yet, so no update is offered.
			Assert.False(row.btnUpFile.gameObject.activeSelf);
			Player.Press(row.btnOpenOrDownFile);
			Assert.True(Player.Until(() => File.Exists(local) && File.ReadAllText(local) == "报价 v1"));
			// The folder button opens the library's folder with the system's file browser.
			Player.Click("CanvasSpaceOverlay/panelFileList/btnOpenFoder");
			// The path is passed with a trailing slash.
			Assert.Equal(Path.Combine(Application.streamingAssetsPath, "OfficeDocuments") + "/", Opened().Last());
			Player.Click("CanvasSpaceOverlay/panelFileList/btnClose");
			row = OpenDocument("模板", "报价单模板.xlsx");
			// Reopening with the served file unchanged still offers no update.
			Assert.False(row.btnUpFile.gameObject.activeSelf);
			Player.Click("CanvasSpaceOverlay/panelFileList/btnClose");
			// New content gives a new md5, which is what makes the update button show.
			File.WriteAllText(stored, "报价 v2");
			row = OpenDocument("模板", "报价单模板.xlsx");
			Assert.True(row.btnUpFile.gameObject.activeSelf);
			Player.Press(row.btnUpFile);
			Assert.True(Player.Until(() => File.ReadAllText(local) == "报价 v2"));
		}
	}

	[Fact]
	public void BackupWritesAZipAndRestoreBringsTheRemovedFilesBack()
	{
		using (Player p = new Player())
		{
			LogIn(p);
			string work = Path.Combine(Application.streamingAssetsPath, "LocalWork", "1_作品"), backups = Path.Combine(p.DataDir, "backups");
			string video = Path.Combine(Application.streamingAssetsPath, "LocalWork", "2_视频", "0_Video.mp4");
			Directory.CreateDirectory(work);
			Directory.CreateDirectory(Path.GetDirectoryName(video));
			Directory.CreateDirectory(backups);
			File.WriteAllBytes(Path.Combine(work, "0_Image.png"), new Texture2D(3, 3).EncodeToPNG());
			File.WriteAllText(video, "v1");
			byte[] before = File.ReadAllBytes(Path.Combine(work, "0_Image.png"));
			try
			{
				Player.Click("CanvasSpaceOverlay/panelMain/panelMainMenu/btnSetting");
				Player.Click("CanvasSpaceOverlay/panelSettingGeRenZhongXin/panelGeRenZhongXin/btnShuJvGuanLi");
				// The picker chooses the folder the backup is written to.
				Pick(backups);
				Player.Click("CanvasSpaceOverlay/panelShuJvGuanLi/btnBeiFen");
				Assert.True(Player.Until(() => Directory.GetFiles(backups, "*.dat").Length == 1));
				Assert.True(Player.Until(() => Player.Tip == "备份已完成！"));
				// The backup's folder is opened once it is written.
				Assert.Equal(backups, Opened().Last());
				// One work removed, the other changed: each entry goes back to its own folder.
				Directory.Delete(work, true);
				// One folder is gone and one file differs, so the restore has to both recreate and
				// overwrite.
				File.WriteAllText(video, "v2");
				Pick(Directory.GetFiles(backups, "*.dat")[0]);
				Player.Click("CanvasSpaceOverlay/panelShuJvGuanLi/btnHuiFu");
				Assert.True(Player.Until(() => File.Exists(Path.Combine(work, "0_Image.png"))));
				Assert.Equal(before, File.ReadAllBytes(Path.Combine(work, "0_Image.png")));
				Assert.True(Player.Until(() => File.ReadAllText(video) == "v1"));
				// Only the backed-up file is restored into the work folder.
				Assert.Equal(new[] { "0_Image.png" }, Directory.GetFiles(work).Select(Path.GetFileName));
			}
			finally { Pick(); }
		}
	}
}
