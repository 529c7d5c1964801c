// Stand-in for the StandaloneFileBrowser asset (SFB): dialogs answer from the setting UNITY_STANDIN_PICK (paths split by Path.PathSeparator; unset or empty = cancelled; a folder given to a save dialog keeps the proposed name).
using System;
using System.IO;
using System.Linq;

namespace SFB
{
	public struct ExtensionFilter
	{
		public string Name;
		public string[] Extensions;

		public ExtensionFilter(string filterName, params string[] filterExtensions)
		{
			Name = filterName;
			Extensions = filterExtensions;
		}
	}

	public static class StandaloneFileBrowser
	{
		static string[] Picked(bool multiselect)
		{
			string[] paths = (Environment.GetEnvironmentVariable("UNITY_STANDIN_PICK") ?? "").Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries);
			return multiselect ? paths : paths.Take(1).ToArray();
		}

		public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect) { return Picked(multiselect); }

		public static string[] OpenFolderPanel(string title, string directory, bool multiselect) { return Picked(multiselect); }

		public static string SaveFilePanel(string title, string directory, string defaultName, ExtensionFilter[] extensions)
		{
			string path = Picked(false).FirstOrDefault() ?? "";
			return Directory.Exists(path) ? Path.Combine(path, defaultName + "." + extensions[0].Extensions[0]) : path;
		}
	}
}
