// The start: brings up the backend stand-in on loopback, points the engine stand-in's hosts at it, declares the scenes,
// loads the first one and runs the frame loop, taking plain screen commands from standard input:
//   show                 what is active: object paths with texts, inputs, toggles, dropdowns, sliders and buttons
//   click PATH           click the button at PATH (a path as show prints it: NAME[n] for the n-th of same-named objects)
//   type PATH TEXT       type TEXT into the input field at PATH (and submit it)
//   toggle PATH on|off   set the toggle at PATH
//   select PATH N        choose the N-th option (from 0) of the dropdown at PATH
//   slide PATH V         drag the slider at PATH to the value V (pointer down, the value, pointer up)
//   pointer PATH G [W]   a pointer gesture on the object at PATH, sent to its handlers as the event system sends it: G is
//                        click, double, right (a right click), long (held 1.2 s), swipe-left, swipe-right (a touch across
//                        the screen) or select (focus); W puts the pointer on the word W of the object's text (its links)
//   key NAME [N]         hold the key NAME (a KeyCode: Return, Tab, W, ...) for N frames (default 1)
//   wait N               run N frames (50 frames are one second)
//   log                  the log lines since the last log command
//   quit                 leave
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace StartProgram
{
	public static class Program
	{
		static readonly List<string> log = new List<string>();

		public static int Main(string[] args)
		{
			Console.OutputEncoding = Encoding.UTF8;
			string data = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "run");
			Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", data);
			Backend.Server backend = null;
			if (Environment.GetEnvironmentVariable("UNITY_STANDIN_BACKEND") == null)
			{
				backend = Backend.Server.Start(0, null, Path.Combine(data, "files"));
				Environment.SetEnvironmentVariable("UNITY_STANDIN_BACKEND", "http://127.0.0.1:" + backend.Port);
			}
			Debug.Sink = (type, text) => { lock (log) log.Add("[" + type + "] " + text); };
			Scenes.Declare();
			SceneManager.LoadScene(Scenes.First);
			EngineLoop.RunFrames(2);
			Console.WriteLine("Started. Commands: show, click PATH, type PATH TEXT, toggle PATH on|off, select PATH N, slide PATH V, pointer PATH GESTURE [WORD], key NAME [N], wait N, log, quit");
			BlockingCollection<string> commands = new BlockingCollection<string>();
			new Thread(() => { string line; while ((line = Console.ReadLine()) != null) commands.Add(line); commands.CompleteAdding(); }) { IsBackground = true }.Start();
			while (!EngineLoop.QuitRequested)
			{
				if (commands.TryTake(out string line, 20)) Run(line.Trim());
				else if (commands.IsCompleted) break;
				EngineLoop.Frame();
			}
			backend?.Stop();
			return 0;
		}

		static void Run(string line)
		{
			try { Do(line); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
		}

		/// <summary> Carries out one screen command. </summary>
		public static void Do(string line)
		{
			string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return;
			switch (parts[0])
			{
				case "show": Console.Write(Show()); break;
				case "click": Find(parts[1]).GetComponent<Button>().onClick.Invoke(); break;
				case "type":
					InputField input = Find(parts[1]).GetComponent<InputField>();
					input.text = parts.Length > 2 ? parts[2] : "";
					input.onEndEdit.Invoke(input.text);
					break;
				case "toggle": Find(parts[1]).GetComponent<Toggle>().isOn = parts[2] == "on"; break;
				case "select": Find(parts[1]).GetComponent<Dropdown>().value = int.Parse(parts[2]); break;
				case "slide":
					GameObject slider = Find(parts[1]);
					PointerEventData drag = new PointerEventData(EventSystem.current);
					Send<IPointerDownHandler>(slider, h => h.OnPointerDown(drag));
					slider.GetComponent<Slider>().value = float.Parse(parts[2], CultureInfo.InvariantCulture);
					Send<IPointerUpHandler>(slider, h => h.OnPointerUp(drag));
					break;
				case "pointer": Gesture(Find(parts[1]), parts[2].Split(new[] { ' ' }, 2)); break;
				case "key":
					int frames = parts.Length > 2 ? int.Parse(parts[2]) : 1;
					Input.PressKey(Enum.Parse<KeyCode>(parts[1], true), frames);
					EngineLoop.RunFrames(frames);
					break;
				case "wait": EngineLoop.RunFrames(int.Parse(parts[1])); break;
				case "log": lock (log) { foreach (string l in log) Console.WriteLine(l); log.Clear(); } break;
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("unknown command: " + parts[0]); break;
			}
		}

		/// <summary> A pointer gesture as the event system delivers it: down, up and click to the object's handlers; a long press holds
		/// between down and up (and the release clicks nothing), a double click is two clicks a frame apart, a swipe is a touch
		/// moving half the screen's width, select gives the object the selection. </summary>
		static void Gesture(GameObject go, string[] g)
		{
			if (g[0] == "select")
			{
				EventSystem.current.SetSelectedGameObject(go);
				return;
			}
			if (g.Length > 1) Input.mousePosition = WordAt(go.GetComponent<TMPro.TMP_Text>(), g[1]);
			PointerEventData e = new PointerEventData(EventSystem.current) { button = g[0] == "right" ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left };
			for (int i = g[0] == "double" ? 2 : 1; i > 0; i--)
			{
				Send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
				if (g[0] == "long") EngineLoop.RunFrames(60);
				if (g[0].StartsWith("swipe-"))
				{
					float from = g[0] == "swipe-left" ? 0.75f : 0.25f;
					Input.SetTouches(new Touch { position = new Vector2(Screen.width * from, Screen.height / 2), phase = TouchPhase.Began });
					EngineLoop.Frame();
					Input.SetTouches(new Touch { position = new Vector2(Screen.width * (1f - from), Screen.height / 2), phase = TouchPhase.Ended });
				}
				Send<IPointerUpHandler>(go, h => h.OnPointerUp(e));
				if (g[0] == "click" || g[0] == "double" || g[0] == "right") Send<IPointerClickHandler>(go, h => h.OnPointerClick(e));
				if (i > 1) EngineLoop.Frame();
			}
		}

		static void Send<T>(GameObject go, Action<T> handle) { foreach (T h in go.GetComponents<T>()) handle(h); }

		/// <summary> The screen point over a word of a text (its visible characters spread over its rect, as the TMP stand-in lays them out). </summary>
		static Vector3 WordAt(TMPro.TMP_Text text, string word)
		{
			string shown = Regex.Replace(text.text, "<[^>]*>", "");
			int c = shown.IndexOf(word);
			if (c < 0) throw new ArgumentException("no word " + word + " in " + text.name);
			RectTransform rt = (RectTransform)text.transform;
			Rect r = rt.rect;
			return rt.TransformPoint(new Vector3(r.x + (c + 0.5f) * r.width / shown.Length, r.y + r.height / 2));
		}

		/// <summary> The active object at a path such as CanvasStart/panelLogin/btnLogin; NAME[n] is the n-th of the children so named, counted from 0. </summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			Transform t = GameObject.Find(parts[0])?.transform;
			foreach (string part in parts.Skip(1))
			{
				if (t == null) break;
				Match m = Regex.Match(part, @"^(.*)\[(\d+)\]$");
				t = m.Success ? t.Cast<Transform>().Where(c => c.name == m.Groups[1].Value).ElementAtOrDefault(int.Parse(m.Groups[2].Value)) : t.Find(part);
			}
			if (t == null || !t.gameObject.activeInHierarchy) throw new ArgumentException("no active object at " + path);
			return t.gameObject;
		}

		/// <summary> What a person sees: every active object with a text, an input, a toggle, a dropdown, a slider or a button. </summary>
		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject root in Enumerable.Range(0, SceneManager.sceneCount).SelectMany(i => SceneManager.GetSceneAt(i).GetRootGameObjects())
				.Concat(Resources.FindObjectsOfTypeAll<GameObject>().Where(g => g.transform.parent == null && g.scene.name == "DontDestroyOnLoad")))
				Describe(root.transform, root.name, sb);
			return sb.ToString();
		}

		static void Describe(Transform t, string path, StringBuilder sb)
		{
			if (!t.gameObject.activeSelf) return;
			List<string> what = new List<string>();
			// GetComponents, not GetComponent: looking does not give a scene object the parts a script would ask for.
			if (t.GetComponents<Button>().Length > 0) what.Add("(button)");
			if (EventSystem.current && EventSystem.current.currentSelectedGameObject == t.gameObject) what.Add("(selected)");
			foreach (InputField i in t.GetComponents<InputField>()) what.Add("[input: " + i.text + "]");
			foreach (Toggle g in t.GetComponents<Toggle>()) what.Add(g.isOn ? "[x]" : "[ ]");
			foreach (Dropdown d in t.GetComponents<Dropdown>()) what.Add("[dropdown: " + string.Join(" | ", d.options.Select((o, i) => i == d.value ? "*" + o.text + "*" : o.text)) + "]");
			foreach (Slider s in t.GetComponents<Slider>()) what.Add("[slider: " + s.value.ToString(CultureInfo.InvariantCulture) + "]");
			foreach (Text x in t.GetComponents<Text>()) if (!string.IsNullOrEmpty(x.text)) what.Add("\"" + x.text + "\"");
			foreach (TMPro.TMP_Text x in t.GetComponents<TMPro.TMP_Text>()) if (x.text != "") what.Add("\"" + x.text + "\"");
			if (what.Count > 0) sb.AppendLine(path + " " + string.Join(" ", what));
			foreach (Transform c in t)
			{
				int same = t.Cast<Transform>().TakeWhile(o => o != c).Count(o => o.name == c.name);
				Describe(c, path + "/" + c.name + (same > 0 ? "[" + same + "]" : ""), sb);
			}
		}
	}
}
