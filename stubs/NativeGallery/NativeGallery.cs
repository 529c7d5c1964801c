// Stand-in for the NativeGallery plugin: picking answers from the setting UNITY_STANDIN_PICK (unset or empty = cancelled); saving copies into persistentDataPath/Gallery/<album>/.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class NativeGallery
{
	public enum Permission { Denied = 0, Granted = 1, ShouldAsk = 2 }

	public delegate void MediaSaveCallback(bool success, string path);
	public delegate void MediaPickCallback(string path);

	public static Permission SaveImageToGallery(string existingMediaPath, string album, string filename, MediaSaveCallback callback = null) { return Save(existingMediaPath, album, filename, callback); }

	public static Permission SaveVideoToGallery(string existingMediaPath, string album, string filename, MediaSaveCallback callback = null) { return Save(existingMediaPath, album, filename, callback); }

	public static Permission GetImageFromGallery(MediaPickCallback callback, string title = "", string mime = "image/*")
	{
		// The callback runs before this returns; the plugin calls back only after the user's
		// choice.
		callback?.Invoke((Environment.GetEnvironmentVariable("UNITY_STANDIN_PICK") ?? "").Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault());
		return Permission.Granted;
	}

	static Permission Save(string source, string album, string filename, MediaSaveCallback callback)
	{
		string folder = Path.Combine(Application.persistentDataPath, "Gallery", album);
		string path = Path.Combine(folder, filename);
		bool success = File.Exists(source);
		if (success)
		{
			Directory.CreateDirectory(folder);
			File.Copy(source, path, true);
		}
		callback?.Invoke(success, success ? path : null);
		return Permission.Granted;
	}
}
