// Stand-ins for UnityEngine's Time, Debug, Application, PlayerPrefs, Screen and the inspector attributes (engine stand-in).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary> The web requests still on their way (the frame loop gives them time while any is). </summary>
	public static class HttpStandIn
	{
		internal static int Pending;
		public static int PendingRequests { get { return Pending; } }
	}

	public static class Time
	{
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
		public static float timeSinceLevelLoad { get { return time; } }
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt; unscaledTime += dt;
			deltaTime = dt * timeScale; time += deltaTime;
		}
		internal static void ResetClock() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0f; frameCount = 0; timeScale = 1f; }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		/// <summary> Where log lines go; the start program and the tests may replace it. </summary>
		public static Action<LogType, string> Sink = (type, text) => Console.Error.WriteLine("[" + type + "] " + text);
		static void Write(LogType type, object message)
		{
			string text = message?.ToString() ?? "Null";
			if (type == LogType.Error || type == LogType.Exception) lock (EngineLoop.Errors) EngineLoop.Errors.Add(text);
			Sink?.Invoke(type, text);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.ToString()); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static bool isDebugBuild { get { return true; } }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

	public static class Application
	{
		static string Root { get { return Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA") ?? Path.Combine(Path.GetTempPath(), "unity-standin"); } }
		static string Dir(string sub) { string p = Path.Combine(Root, sub); Directory.CreateDirectory(p); return p; }
		/// <summary> Moved by the setting UNITY_STANDIN_DATA (each test run gives its own). </summary>
		public static string persistentDataPath { get { return Dir("persistent"); } }
		public static string streamingAssetsPath { get { return Dir("StreamingAssets"); } }
		public static string dataPath { get { return Dir("Data"); } }
		public static string temporaryCachePath { get { return Dir("cache"); } }
		/// <summary>
		/// Always LinuxPlayer here, whatever the host; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string version { get; set; } = "1.0.0";
		public static string productName { get; set; } = "Showcase";
		public static string companyName { get; set; } = "";
		public static string identifier { get; set; } = "com.example.showcase";
		public static string unityVersion { get { return "2019.4.40f1"; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		/// <summary>
		/// Always ChineseSimplified, whatever the machine's language; Unity reports the operating
		/// system's.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
		/// <summary>
		/// Always reachable by local network here; Unity reports the device's actual connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary> URLs opened, in order (nothing is launched here). </summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
		static bool quitCancelled;
		internal static bool quitAsked;
		public static void CancelQuit() { quitCancelled = true; }
		/// <summary> As in a player, the quit is carried out after the frame: OnApplicationQuit, unless cancelled there. </summary>
		public static void Quit() { quitAsked = true; }
		internal static void EndOfFrame()
		{
			if (!quitAsked) return;
			quitAsked = quitCancelled = false;
			EngineLoop.Broadcast("OnApplicationQuit");
			if (!quitCancelled) EngineLoop.QuitRequested = true;
		}
		/// <summary>
		/// The exit code is dropped here; Unity hands it to the process where the platform allows.
		/// </summary>
		public static void Quit(int exitCode) { Quit(); }
		/// <summary>
		/// Never raised here, unlike Unity, which raises it for every logged message.
		/// </summary>
		public static event Action<string, string, LogType> logMessageReceived;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int i = line.IndexOf('\t');
						if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
					}
				return values;
			}
		}
		/// <summary> Forgets the in-memory copy so the next read comes from the file (a new run of the player). </summary>
		public static void Reload() { values = null; }
		/// <summary>
		/// Each change rewrites the whole file at once; Unity keeps changes in memory until Save or
		/// quit.
		/// </summary>
		static void Put(string key, string value) { Values[key] = value; Save(); }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value))); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetString(string key, string value) { Put(key, value ?? ""); }
		public static void SetInt(string key, int value) { Put(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Put(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue; }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}
	public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		/// <summary> The window the stand-in pretends to have: 1280x960 on a 1920x1080 desktop unless the start program sets another. </summary>
		public static int width { get; set; }
		public static int height { get; set; }
		public static bool fullScreen { get; set; }
		public static FullScreenMode fullScreenMode { get; set; }
		public static ScreenOrientation orientation { get; set; }
		static Screen() { Reset(); }
		/// <summary> The window a new run of the player opens with. </summary>
		internal static void Reset() { width = 1280; height = 960; fullScreen = false; fullScreenMode = FullScreenMode.Windowed; orientation = ScreenOrientation.LandscapeLeft; }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static float dpi { get { return 96f; } }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		/// <summary> As Unity: the desktop's resolution in a window, the screen's in full screen. </summary>
		public static Resolution currentResolution { get { return fullScreen ? new Resolution { width = width, height = height, refreshRate = 60 } : new Resolution { width = 1920, height = 1080, refreshRate = 60 }; } }
		/// <summary>
		/// Only the current resolution; Unity lists every full-screen resolution the display
		/// supports.
		/// </summary>
		public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		public static void SetResolution(int w, int h, FullScreenMode mode) { SetResolution(w, h, mode != FullScreenMode.Windowed); fullScreenMode = mode; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } public RequireComponent(Type a, Type b) { } }
}
