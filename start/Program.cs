// The start: brings up the backend stand-in on loopback, points the engine stand-in's hosts at it, declares the scenes,
// loads the first one and runs the frame loop, taking plain screen commands from standard input:
//   show                 what is active: object paths with texts, inputs, toggles and buttons
//   click PATH           click the button at PATH (a path as show prints it: NAME[n] for the n-th of same-named objects; no button: a pointer click)
//   type PATH TEXT       type TEXT into the input field at PATH (and submit it)
//   toggle PATH on|off   set the toggle at PATH
//   wait N               run N frames (50 frames are one second)
//   log                  the log lines since the last log command
//   quit                 leave
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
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
			Console.WriteLine("Started. Commands: show, click PATH, type PATH TEXT, toggle PATH on|off, wait N, log, quit");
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
			{
				switch (parts[0])
				{
					case "show": Console.Write(Show()); break;
					case "click":
						GameObject clicked = Find(parts[1]);
						// An object without a button takes a pointer click (click twice for a double click, as a folder row opens).
						if (clicked.GetComponents<Button>().Length == 0) foreach (UnityEngine.EventSystems.IPointerClickHandler h in clicked.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>()) h.OnPointerClick(null);
						else clicked.GetComponent<Button>().onClick.Invoke();
						break;
					case "type":
						InputField input = Find(parts[1]).GetComponent<InputField>();
						input.text = parts.Length > 2 ? parts[2] : "";
						input.onEndEdit.Invoke(input.text);
						break;
					case "toggle": Find(parts[1]).GetComponent<Toggle>().isOn = parts[2] == "on"; break;
					case "wait": EngineLoop.RunFrames(int.Parse(parts[1])); break;
					case "log": lock (log) { foreach (string l in log) Console.WriteLine(l); log.Clear(); } break;
					case "quit": Application.Quit(); break;
					default: Console.WriteLine("unknown command: " + parts[0]); break;
				}
			}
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

		/// <summary> What a person sees: every active object with a text, an input, a toggle or a button. </summary>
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
			foreach (InputField i in t.GetComponents<InputField>()) what.Add("[input: " + i.text + "]");
			foreach (Toggle g in t.GetComponents<Toggle>()) what.Add(g.isOn ? "[x]" : "[ ]");
			foreach (Text x in t.GetComponents<Text>()) if (!string.IsNullOrEmpty(x.text)) what.Add("\"" + x.text + "\"");
			if (what.Count > 0) sb.AppendLine(path + " " + string.Join(" ", what));
			foreach (Transform c in t)
			{
				int same = t.Cast<Transform>().TakeWhile(o => o != c).Count(o => o.name == c.name);
				Describe(c, path + "/" + c.name + (same > 0 ? "[" + same + "]" : ""), sb);
			}
		}
	}
}
