// Stand-in for UnityEngine.AssetBundle (engine stand-in): a bundle is a zip whose entries are the named assets; only the members src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		readonly Dictionary<string, byte[]> entries;
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		internal AssetBundle(Dictionary<string, byte[]> entries) { this.entries = entries; }

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			Dictionary<string, byte[]> entries = ReadZip(binary);
			if (entries != null) return new AssetBundle(entries);
			Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
			return null;
		}
		internal static Dictionary<string, byte[]> ReadZip(byte[] bytes)
		{
			try
			{
				using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes)))
					return zip.Entries.Where(e => e.Name != "").ToDictionary(e => e.FullName, e =>
					{
						using (Stream s = e.Open()) using (MemoryStream m = new MemoryStream()) { s.CopyTo(m); return m.ToArray(); }
					});
			}
			catch (InvalidDataException) { return null; }
		}
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		/// <summary> By the full path or the file name (with or without extension), case-insensitively. </summary>
		public Object LoadAsset(string name, Type type)
		{
			string entry = entries.Keys.FirstOrDefault(k => Same(k, name) || Same(Path.GetFileName(k), name) || Same(Path.GetFileNameWithoutExtension(k), name));
			return entry != null && type.IsAssignableFrom(Kind(entry)) ? Asset(entry) : null;
		}
		public T[] LoadAllAssets<T>() where T : Object { return entries.Keys.Where(k => typeof(T).IsAssignableFrom(Kind(k))).Select(k => (T)Asset(k)).ToArray(); }
		public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest { asset = LoadAsset(name) }; }
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects) foreach (Object o in loaded.Values) DestroyImmediate(o);
			DestroyImmediate(this);
		}

		static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
		static Type Kind(string entry)
		{
			switch (Path.GetExtension(entry).ToLowerInvariant())
			{
				case ".prefab": case ".fbx": case ".obj": return typeof(GameObject);
				case ".png": case ".jpg": case ".jpeg": return typeof(Texture2D);
				case ".mat": return typeof(Material);
				default: return typeof(TextAsset);
			}
		}
		// Each asset is made once, as Unity keeps one object per loaded asset: a prefab is a blank object outside any scene that,
		// like a scene's objects, carries the components and named children the scripts ask it for.
		Object Asset(string entry)
		{
			if (loaded.TryGetValue(entry, out Object o) && o) return o;
			string n = Path.GetFileNameWithoutExtension(entry);
			Type kind = Kind(entry);
			if (kind == typeof(GameObject))
			{
				GameObject go = new GameObject(n) { sceneMade = true };
				go.sceneOf.data?.roots.Remove(go);
				go.sceneOf = default;
				o = go;
			}
			else if (kind == typeof(Texture2D))
			{
				Texture2D t = new Texture2D(2, 2) { name = n };
				t.LoadImage(entries[entry]);
				o = t;
			}
			else if (kind == typeof(Material)) o = new Material((Shader)null) { name = n };
			else o = new TextAsset(entries[entry]) { name = n };
			return loaded[entry] = o;
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
