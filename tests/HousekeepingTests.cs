// Hot update (Lua), the APK self-update, scanning a QR code, housekeeping (memory, reminders, low storage).
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HousekeepingTests
{
	/// <summary> Puts a file where the stand-in host serves it (http://HOST/PATH is FilesDir/HOST/PATH). </summary>
	static void Serve(Player p, string hostAndPath, byte[] content)
	{
		string file = Path.Combine(p.Backend.FilesDir, hostAndPath);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, content);
	}

	static void LogIn(Player p, string mobile, Action<int> account = null)
	{
		AccountTests.Register(p, mobile, "示例婚庆公司", "secret1");
		account?.Invoke(p.Backend.UserId(mobile));
		Player.Click("CanvasStart/panelLogin/btnLogin");
		Assert.True(Player.Until(() => SceneManager.GetActiveScene().name == "MainMobile" && CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.textGongSiXinXi.text != ""));
	}

	[Fact]
	public void HotUpdateRunsTheServedLuaAndCallsItsDisposeWhenDestroyed()
	{
		MemoryStream bundle = new MemoryStream();
		// The archive's entries are complete only once it is disposed. leaveOpen keeps the stream
		// for ToArray after that.
		using (ZipArchive zip = new ZipArchive(bundle, ZipArchiveMode.Create, true))
		using (StreamWriter w = new StreamWriter(zip.CreateEntry("main.txt").Open()))
			w.Write("greeting = 'hot ' .. 'update'\nfunction Dispose() disposed = true end");
		// The setup runs before the program starts, so the bundle is served before it is asked
		// for.
		using (new Player(q => Serve(q, "www.hotupdate.example/main/main.unity3d", bundle.ToArray())))
		{
			XLua.LuaTable lua = HotUpdate.Instance.luaenv.Global;
			Assert.True(Player.Until(() => lua.Get<string>("greeting") == "hot update"));
			// Destroying at once runs the Lua Dispose, whose flag is then read from the same
			// global table.
			UnityEngine.Object.DestroyImmediate(HotUpdate.Instance);
			Assert.True(lua.Get<bool>("disposed"));
		}
	}

	[Fact]
	public void ApkUpdateWritesTheServedFileThenAsksToInstall()
	{
		using (Player p = new Player())
		{
			LogIn(p, "13800000002");
			Text tishi = Player.At("DontDestroyOnLoadObject/CanvasShow/panelTiShi/tishi").GetComponent<Text>();
			Assert.True(Player.Until(() => tishi.text == "点击确定开始安装，完成后才能使用哦！"), tishi.text);
			Assert.Equal(Player.Shipped("files.example/apk/2.apk"), File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "apk", "2.apk")));
		}
	}

	/// <summary> The code holds what OpenScene.Open(string) takes: the address of a design's file. An earlier scan left a longer copy of
	/// the design, which the download replaces. </summary>
	[Fact]
	public void ScanningADesignsQrCodeOpensThatDesign()
	{
		using (Player p = new Player(q =>
		{
			Directory.CreateDirectory(Path.Combine(q.DataDir, "StreamingAssets", "AssetBundles", "Dat"));
			// The padding makes the old copy longer than the download, so the scene loads only if
			// the write replaces the whole file.
			File.WriteAllText(Path.Combine(q.DataDir, "StreamingAssets", "AssetBundles", "Dat", "1.xml"), "<Scene201808 Name=\"old\">" + new string(' ', 2000) + "</Scene201808>");
			string image = Path.Combine(q.DataDir, "qr.png");
			File.WriteAllBytes(image, Tools.GenerateQRImage("https://storage.example/catalogue/3d/1.xml", 300, 300).EncodeToPNG());
			Environment.SetEnvironmentVariable("UNITY_STANDIN_CAMERA", image);
		}))
		{
			LogIn(p, "13800000003", id => p.Backend.SetVip(id, "vip1"));
			Player.Click("CanvasSpaceOverlay/panelMain/panelCenter/btnHunLiZhanShi");
			Player.Click("CanvasSpaceOverlay/panelKanTu2/btnSao");
			Assert.True(Player.Until(() => CanvasSpaceOverlay.Instance.openScene.sceneDesignData.sceneName == "hall"));
			Environment.SetEnvironmentVariable("UNITY_STANDIN_CAMERA", null);
		}
	}

	[Fact]
	public void HousekeepingSchedulesRemindersCleansMemoryAndClearsTheWatchCacheWhenStorageIsLow()
	{
		using (WithWatchCache("1000"))
		{
			// Ten reminders are scheduled, the last being the check-in one.
			Assert.True(Player.Until(() => LocalNotification.Scheduled.Count == 10));
			Assert.Equal("今天还没有签到哦", LocalNotification.Scheduled[9].Message);
			// At 1000 MB free, the program asks before clearing the watch cache; confirming
			// empties it.
			Player.Click("DontDestroyOnLoadObject/CanvasShow/panelSelect/btnYes");
			Assert.Empty(Directory.GetFiles(Path.Combine(Application.streamingAssetsPath, "Temp", "WhileWatching")));
			Assert.Null(GameObject.Find("DetectionSpaceHint"));
			Action<LogType, string> sink = Debug.Sink;
			string cleaned = null;
			// Keeps the text once 清理内存 is logged, whatever is logged after it.
			Debug.Sink = (type, text) => cleaned = text == "清理内存" ? text : cleaned;
			EngineLoop.RunFrames(3000);
			Debug.Sink = sink;
			Assert.NotNull(cleaned);
		}
	}

	[Fact]
	public void WithEnoughStorageTheWatchCacheIsKeptAndNothingIsAsked()
	{
		using (WithWatchCache("2048"))
		{
			// At 2048 MB free, nothing is asked and the cached file stays.
			Assert.False(CanvasShow.Instance.panelSelect.gameObject.activeSelf);
			Assert.Single(Directory.GetFiles(Path.Combine(Application.streamingAssetsPath, "Temp", "WhileWatching")));
			Assert.Null(GameObject.Find("DetectionSpaceHint"));
		}
	}

	/// <summary> Starts with a file in the watch cache while the disk reports this much free space (MB). </summary>
	static Player WithWatchCache(string freeMb)
	{
		// Read while the program starts inside the constructor, so it is cleared once that
		// returns.
		Environment.SetEnvironmentVariable("UNITY_STANDIN_FREE_MB", freeMb);
		try
		{
			return new Player(q => File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(q.DataDir, "StreamingAssets", "Temp", "WhileWatching")).FullName, "1.mp4"), "x"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_STANDIN_FREE_MB", null);
		}
	}
}
