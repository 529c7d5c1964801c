// Stand-in for the AndroidRuntimePermissions plugin: every permission asked for is granted (and the request logged).
using System.Linq;

public static class AndroidRuntimePermissions
{
	public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }

	public static Permission[] RequestPermissions(params string[] permissions)
	{
		UnityEngine.Debug.Log("Permissions asked for and granted: " + string.Join(", ", permissions));
		return permissions.Select(p => Permission.Granted).ToArray();
	}
}
