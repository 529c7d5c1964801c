// Test helper: a fresh player for each test, as a person starts the program: own data folder, the backend stand-in on
// loopback, the scenes declared and the first one loaded.
using System;
using System.IO;
using StartProgram;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Player : IDisposable
{
	public readonly Backend.Server Backend;
	public readonly string DataDir;

	/// <summary> before: what is in place when the program starts (files the hosts serve, the device's state). </summary>
	public Player(Action<Player> before = null)
	{
		DataDir = Path.Combine(Path.GetTempPath(), "standin-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", DataDir);
		Backend = global::Backend.Server.Start(0, null, Path.Combine(DataDir, "files"));
		Environment.SetEnvironmentVariable("UNITY_STANDIN_BACKEND", "http://127.0.0.1:" + Backend.Port);
		EngineLoop.Reset();
		before?.Invoke(this);
		Scenes.Declare();
		Restart();
	}

	/// <summary> A new run of the player: everything in memory is gone, the data folder and the backend stay. </summary>
	public void Restart()
	{
		EngineLoop.Reset();
		PlayerPrefs.Reload();
		SceneManager.LoadScene(Scenes.First);
		EngineLoop.RunFrames(2);
	}

	public static GameObject At(string path) { return Program.Find(path); }
	/// <summary> What a person does: act on the screen, then the next frame is drawn. </summary>
	public static void Click(string path) { Program.Do("click " + path); EngineLoop.Frame(); }
	public static void Type(string path, string text) { Program.Do("type " + path + " " + text); EngineLoop.Frame(); }
	public static void Do(string command) { Program.Do(command); EngineLoop.Frame(); }
	public static bool Until(Func<bool> condition) { return EngineLoop.RunUntil(condition); }
	/// <summary> A click on an object a path cannot single out, then the next frame, as Click. </summary>
	public static void Press(Component c) { c.GetComponent<Button>().onClick.Invoke(); EngineLoop.Frame(); }
	/// <summary> The bytes of a file the backend ships (stubs/Backend/files/HOST/PATH). </summary>
	public static byte[] Shipped(string hostAndPath) { return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "files", hostAndPath)); }
	/// <summary> The text of the tip panel, null while it is hidden. </summary>
	public static string Tip { get { return GameObject.Find("DontDestroyOnLoadObject/CanvasShow/panelTiShi") ? At("DontDestroyOnLoadObject/CanvasShow/panelTiShi/tishi").GetComponent<Text>().text : null; } }
	/// <summary> Registers a new user and logs in: the main screen is up with the user's profile. vip: a membership the backend's test hook gives first. </summary>
	public static void LogInNewUser(Player p, string mobile = "13800000001", string vip = null)
	{
		AccountTests.Register(p, mobile, "示例婚庆公司", "secret1");
		if (vip != null) p.Backend.SetVip(p.Backend.UserId(mobile), vip);
		Click("CanvasStart/panelLogin/btnLogin");
		Assert.True(Until(() => SceneManager.GetActiveScene().name == "MainMobile" && CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.textGongSiXinXi.text != ""));
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Backend.Stop();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
