// Stand-in for the IngameDebugConsole asset's DebugLogConsole and DebugLogManager: commands are kept by name and run from a line
// typed into the console's command field (or given to ExecuteCommand).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace IngameDebugConsole
{
	public static class DebugLogConsole
	{
		public static readonly Dictionary<string, (string description, Delegate method)> Commands = new Dictionary<string, (string, Delegate)>();

		public static void AddCommand(string command, string description, Action method) { Commands[command] = (description, method); }

		public static void AddCommand<T1>(string command, string description, Action<T1> method) { Commands[command] = (description, method); }

		/// <summary> Runs "name arg ...": a vector is written as (x,y,z,w), [x y z w] or "x y z w", bools as true/false or 1/0. </summary>
		public static void ExecuteCommand(string command)
		{
			string[] tokens = Regex.Matches(command.Trim(), @"\([^)]*\)|\[[^\]]*\]|""[^""]*""|\S+").Select(m => m.Value.Trim('"')).ToArray();
			if (tokens.Length == 0 || !Commands.TryGetValue(tokens[0], out var entry))
			{
				Debug.LogWarning("Can't find command: " + command);
				return;
			}
			Type[] types = entry.method.Method.GetParameters().Select(p => p.ParameterType).ToArray();
			if (tokens.Length - 1 != types.Length)
			{
				Debug.LogWarning("Parameter count mismatch: " + command);
				return;
			}
			entry.method.DynamicInvoke(types.Select((t, i) => Parse(tokens[i + 1], t)).ToArray());
		}

		static object Parse(string s, Type t)
		{
			if (t == typeof(bool)) return s == "1" || bool.Parse(s == "0" ? "false" : s);
			if (t == typeof(Vector4))
			{
				float[] f = s.Split(new[] { '(', ')', '[', ']', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).Concat(new float[4]).ToArray();
				return new Vector4(f[0], f[1], f[2], f[3]);
			}
			return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}
	}

	/// <summary> The console window: a line submitted in its command field runs as a command, and the field empties. </summary>
	public class DebugLogManager : MonoBehaviour
	{
		[SerializeField] InputField commandInputField;

		void Awake()
		{
			commandInputField.onEndEdit.AddListener(command =>
			{
				if (command == "") return;
				DebugLogConsole.ExecuteCommand(command);
				commandInputField.text = "";
			});
		}
	}
}
