// Stand-in for the NativeShare plugin: Share() records what was shared in NativeShare.Shared and logs it.
using System.Collections.Generic;

public class NativeShare
{
	public static readonly List<NativeShare> Shared = new List<NativeShare>();

	public readonly List<string> Files = new List<string>();
	public readonly List<string> Targets = new List<string>();

	/// <summary>
	/// Always true; the plugin checks the device.
	/// </summary>
	public static bool TargetExists(string androidPackageName, string androidClassName = null) { return true; }

	public NativeShare AddFile(string filePath, string mime = null)
	{
		Files.Add(filePath);
		return this;
	}

	public NativeShare AddTarget(string androidPackageName, string androidClassName = null)
	{
		Targets.Add(androidPackageName);
		return this;
	}

	public void Share()
	{
		Shared.Add(this);
		UnityEngine.Debug.Log("Share sheet: " + string.Join(", ", Files) + (Targets.Count > 0 ? " to " + string.Join(", ", Targets) : ""));
	}
}
