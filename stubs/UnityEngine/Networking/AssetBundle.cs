// Stand-in for UnityEngine.AssetBundle (engine stand-in): a bundle is a zip whose entries are the named assets; only the members src/ calls.
// A prefab entry is empty (a blank placeholder) or JSON, as the prefab file holds it: { "path/in/prefab": { "Type": { "member": value } } }
// ("" is the prefab's root; "GameObject" sets the object's own members; references name an object of the prefab by path, or an asset of
// the bundle by name). Prefab objects carry on demand the components and children the scripts ask them for, as scene objects do.
// A material entry holds its shader's name (empty: Standard).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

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
			if (kind == typeof(GameObject)) o = Prefab(n, entries[entry]);
			else if (kind == typeof(Texture2D))
			{
				Texture2D t = new Texture2D(2, 2) { name = n };
				t.LoadImage(entries[entry]);
				o = t;
			}
			else if (kind == typeof(Material)) o = new Material(Shader.Find(entries[entry].Length == 0 ? "Standard" : System.Text.Encoding.UTF8.GetString(entries[entry]))) { name = n };
			else o = new TextAsset(entries[entry]) { name = n };
			return loaded[entry] = o;
		}

		GameObject Prefab(string n, byte[] json)
		{
			EngineLoop.Suspend();
			try
			{
				GameObject root = new GameObject(n);
				root.sceneOf.data?.roots.Remove(root);
				root.sceneOf = default;
				JsonObject doc = json.Length == 0 ? new JsonObject() : JsonNode.Parse(json).AsObject();
				foreach (var at in doc) foreach (var c in at.Value.AsObject()) Target(root, at.Key, c.Key);
				foreach (var at in doc) foreach (var c in at.Value.AsObject()) Set(Target(root, at.Key, c.Key), c.Value.AsObject(), root);
				return root;
			}
			finally { EngineLoop.Resume(new GameObject[0]); }
		}
		static object Target(GameObject root, string path, string type)
		{
			GameObject go = path == "" ? root : root.transform.Find(path).gameObject;
			return type == "GameObject" ? go : go.GetComponent(Type.GetType(type + ", Assembly-CSharp") ?? typeof(Object).Assembly.GetTypes().First(t => t.Name == type));
		}
		void Set(object target, JsonObject members, GameObject root)
		{
			foreach (var m in members)
			{
				FieldInfo f = target.GetType().GetField(m.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) f.SetValue(target, Value(m.Value, f.FieldType, root));
				else target.GetType().GetProperty(m.Key).SetValue(target, Value(m.Value, target.GetType().GetProperty(m.Key).PropertyType, root));
			}
		}
		object Value(JsonNode j, Type t, GameObject root)
		{
			if (typeof(Object).IsAssignableFrom(t) && t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) return LoadAsset((string)j, t);
			if (typeof(Object).IsAssignableFrom(t))
			{
				GameObject go = (string)j == "" ? root : root.transform.Find((string)j).gameObject;
				return t == typeof(GameObject) ? go : go.GetComponent(t);
			}
			if (j is JsonArray a)
			{
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				IList list = t.IsArray ? Array.CreateInstance(e, a.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < a.Count; i++) if (t.IsArray) list[i] = Value(a[i], e, root); else list.Add(Value(a[i], e, root));
				return list;
			}
			if (j is JsonObject o)
			{
				object v = t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
				Set(v, o, root);
				return v;
			}
			return t.IsEnum && j.GetValueKind() == JsonValueKind.String ? Enum.Parse(t, (string)j) : j.Deserialize(t);
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
