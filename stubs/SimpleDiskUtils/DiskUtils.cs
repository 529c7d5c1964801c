// Stand-in for the SimpleDiskUtils plugin: free space of the disk holding Application.persistentDataPath, in MB (or UNITY_STANDIN_FREE_MB).
using System.IO;
using System.Linq;
using UnityEngine;

namespace SimpleDiskUtils
{
	public static class DiskUtils
	{
		public static int CheckAvailableSpace(bool isExternalStorage = true)
		{
			if (int.TryParse(System.Environment.GetEnvironmentVariable("UNITY_STANDIN_FREE_MB"), out int setMb)) return setMb;
			string path = Path.GetFullPath(Application.persistentDataPath);
			DriveInfo drive = DriveInfo.GetDrives().Where(d => path.StartsWith(d.RootDirectory.FullName)).OrderByDescending(d => d.RootDirectory.FullName.Length).First();
			return (int)(drive.AvailableFreeSpace / (1024 * 1024));
		}
	}
}
