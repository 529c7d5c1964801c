// Jobs J16–J22: downloads and sharing, source files, file libraries, local works, backup and restore.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FilesTests
{
	const string Mobile = "13800000002";

	/// <summary> Registers and logs in; vip (status, daily limit) is set by the backend's test hook before logging in. </summary>
	static void LogIn(Player p, string vip = null, int dayLimit = 5)
	{
		AccountTests.Register(p, Mobile, "示例婚庆公司", "secret1");
		if (vip != null) p.Backend.SetVip(p.Backend.UserId(Mobile), vip, 365, dayLimit);
		Player.Click("CanvasStart/panelLogin/btnLogin");
		Assert.True(Player.Until(() => SceneManager.GetActiveScene().name == "MainMobile"));
		EngineLoop.RunFrames(50);
	}

	static bool Dbg(bool b) { File.WriteAllText("/tmp/fs/dbg.txt", string.Join("\n", EngineLoop.Errors) + "\n----\n" + StartProgram.Program.Show()); return b; }

	static void Pick(params string[] paths) { Environment.SetEnvironmentVariable("UNITY_STANDIN_PICK", string.Join(Path.PathSeparator, paths)); }

	static string Tip() { return Player.At("DontDestroyOnLoadObject/CanvasShow/panelTiShi/tishi").GetComponent<Text>().text; }

	static void Press(Component c) { c.GetComponent<Button>().onClick.Invoke(); EngineLoop.Frame(); }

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

	static OneMuLuItem Item(string name) { return UnityEngine.Object.FindObjectsOfType<OneMuLuItem>().FirstOrDefault(i => i.textName.text == name); }

	static void Store(Player p, string hostAndKey, string text)
	{
		string file = Path.Combine(p.Backend.FilesDir, hostAndKey);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, text);
	}

	[Fact]
	public void SuperVipSavesAnImageSetAndSharesADesignWithinTheDailyQuotaTheBackendKeeps()
	{
		using (Player p = new Player())
		{
			foreach (string key in new[] { "works/3-1.jpg", "works/3-2.jpg", "design/7.jpg" }) Store(p, "storage.example/catalogue/" + key, key);
			LogIn(p, "vip1", 1);
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiZuoPin");
			Assert.True(Dbg(Player.Until(() => Item("粉色花园") != null)));
			Press(Item("粉色花园").btnDown);
			Assert.Equal("您今天已下载0次了!\n您今天还可以下载1次", Question());
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			Assert.True(Dbg(Player.Until(() => Tip() == "保存完成了\n请到相册中查看")));
			Assert.Equal(new[] { "works/3-1.jpg", "works/3-2.jpg" }, Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Gallery", "粉色花园")).OrderBy(f => f).Select(File.ReadAllText));

			Player.Click("CanvasSpaceOverlay/panelKanTu2/btnGoHome");
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiSheJi");
			Assert.True(Dbg(Player.Until(() => Item("蓝调舞台设计") != null)));
			Press(Item("蓝调舞台设计"));
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnFenXiang");
			Assert.Equal("您今天已分享效果图1次了!\n您今天还可以分享效果图0次", Question());
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			Assert.True(Dbg(Player.Until(() => GameObject.Find("CanvasSpaceOverlay/panelDownImageOrVideo") == null)));
			Assert.Null(GameObject.Find("CanvasSpaceOverlay/panelShare"));

			p.Backend.SetVip(p.Backend.UserId(Mobile), "vip1", 1, 2);
			Player.Click("CanvasSpaceOverlay/panelKanTu3/btnFenXiang");
			Assert.EndsWith("还可以分享效果图1次", Question());
			Player.Click("CanvasSpaceOverlay/panelSelectDown/btnYes");
			Shown("CanvasSpaceOverlay/panelShare");
			Player.Click("CanvasSpaceOverlay/panelShare/btnWechat");
			NativeShare shared = NativeShare.Shared.Last();
			Assert.Equal(new[] { "com.tencent.mm" }, shared.Targets);
			Assert.Equal("design/7.jpg", File.ReadAllText(shared.Files.Single()));
		}
	}

	/// <summary> Opens the office-document library and double-taps into a folder; the row of the named file. </summary>
	static OneFileForListItem OpenDocument(string folder, string name)
	{
		Player.Click("CanvasSpaceOverlay/panelMain/panelMainMenu/btnBanGongWenDang");
		Func<string, OneFileForListItem> row = n => UnityEngine.Object.FindObjectsOfType<OneFileForListItem>().FirstOrDefault(r => r.textFileName.text == n);
		Assert.True(Player.Until(() => row(folder) != null));
		row(folder).OnPointerClick(null);
		row(folder).OnPointerClick(null);
		EngineLoop.Frame();
		return row(name);
	}

	[Fact]
	public void DocumentIsDownloadedIntoItsFolderAndOfferedAgainOnlyAfterItsMd5Changes()
	{
		using (Player p = new Player())
		{
			string stored = Path.Combine(p.Backend.FilesDir, "files.example", "sync", "quote.xlsx");
			string local = Path.Combine(Application.streamingAssetsPath, "OfficeDocuments", "模板", "报价单模板.xlsx");
			Directory.CreateDirectory(Path.GetDirectoryName(stored));
			File.WriteAllText(stored, "报价 v1");
			LogIn(p);
			OneFileForListItem row = OpenDocument("模板", "报价单模板.xlsx");
			Assert.False(row.btnUpFile.gameObject.activeSelf);
			Press(row.btnOpenOrDownFile);
			Assert.True(Player.Until(() => File.Exists(local) && File.ReadAllText(local) == "报价 v1"));
			Player.Click("CanvasSpaceOverlay/panelFileList/btnClose");
			row = OpenDocument("模板", "报价单模板.xlsx");
			Assert.False(row.btnUpFile.gameObject.activeSelf);
			Player.Click("CanvasSpaceOverlay/panelFileList/btnClose");
			File.WriteAllText(stored, "报价 v2");
			row = OpenDocument("模板", "报价单模板.xlsx");
			Assert.True(row.btnUpFile.gameObject.activeSelf);
			Press(row.btnUpFile);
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
			Directory.CreateDirectory(work);
			Directory.CreateDirectory(backups);
			File.WriteAllBytes(Path.Combine(work, "0_Image.png"), new Texture2D(3, 3).EncodeToPNG());
			byte[] before = File.ReadAllBytes(Path.Combine(work, "0_Image.png"));
			try
			{
				Player.Click("CanvasSpaceOverlay/panelMain/panelMainMenu/btnSetting");
				Player.Click("CanvasSpaceOverlay/panelSettingGeRenZhongXin/panelGeRenZhongXin/btnShuJvGuanLi");
				Pick(backups);
				Player.Click("CanvasSpaceOverlay/panelShuJvGuanLi/btnBeiFen");
				Assert.True(Player.Until(() => Directory.GetFiles(backups, "*.dat").Length == 1));
				Directory.Delete(Path.Combine(Application.streamingAssetsPath, "LocalWork"), true);
				Pick(Directory.GetFiles(backups, "*.dat")[0]);
				Player.Click("CanvasSpaceOverlay/panelShuJvGuanLi/btnHuiFu");
				Assert.True(Player.Until(() => Tip() == "恢复已完成！"));
				Assert.Equal(before, File.ReadAllBytes(Path.Combine(work, "0_Image.png")));
			}
			finally { Pick(); }
		}
	}
}
