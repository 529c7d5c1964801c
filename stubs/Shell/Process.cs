// Stand-in for the desktop shell (host program): the Unity player's runtime starts a file or folder with the program the
// system associates with it; here the shell is not run, the path it would open is recorded. Only the member src/ calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace System.Diagnostics
{
	public static class Process
	{
		/// <summary> The files and folders opened, in order. </summary>
		public static readonly List<string> Opened = new List<string>();

		/// <summary> Opens a file or folder with its program; one that is not there is refused as the shell refuses it. </summary>
		public static void Start(string fileName)
		{
			if (!File.Exists(fileName) && !Directory.Exists(fileName)) throw new Win32Exception(2, "The system cannot find the file specified: " + fileName);
			Opened.Add(fileName);
		}
	}
}
