// Stand-in for UnityEngine.AssetBundle (engine stand-in): a bundle is a zip whose entries are the named assets; only the members src/ calls.
// A prefab entry is empty, a blank placeholder whose objects carry on demand the components and children the scripts ask them for (as
// scene objects do), or JSON holding what the prefab file holds: { "path/in/prefab": { "Type": { "member": value } } } ("" is the root;
// "GameObject" sets the object's own members; references name an object of the prefab by path, or an asset of the bundle by name).
// A material entry holds its shader's name (empty: Standard). A scene entry (.unity) is written as a prefab is, its top-level objects being the scene's roots.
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
		/// <summary> A bundle's scenes can be loaded by their paths once it is loaded. </summary>
		internal AssetBundle(Dictionary<string, byte[]> entries)
		{
			this.entries = entries;
			foreach (string scene in GetAllScenePaths()) SceneManagement.SceneManager.Declare(scene, () => BuildScene(scene));
		}
		public static AssetBundle LoadFromFile(string path) { return LoadFromMemory(File.ReadAllBytes(path)); }
		public string[] GetAllScenePaths() { return entries.Keys.Where(k => k.EndsWith(".unity")).ToArray(); }
		/// <summary> A scene entry is written as a prefab entry is; the objects under its root are the scene's roots. </summary>
		void BuildScene(string entry)
		{
			foreach (Transform root in Prefab(Path.GetFileNameWithoutExtension(entry), entries[entry]).transform.children.ToArray()) root.SetParent(null, false);
		}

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
				foreach (GameObject go in root.SelfAndDescendants()) go.sceneMade = json.Length == 0;
				return root;
			}
			finally { EngineLoop.Resume(new GameObject[0]); }
		}
		static object Target(GameObject root, string path, string type)
		{
			GameObject go = path == "" ? root : root.transform.Find(path).gameObject;
			Type t = Type.GetType(type + ", Assembly-CSharp") ?? typeof(Object).Assembly.GetTypes().FirstOrDefault(x => x.Name == type);
			if (type == "GameObject") return go;
			Component c = go.Live().FirstOrDefault(t.IsInstanceOfType);
			return c ?? Empty(go.AddComponent(t));
		}
		/// <summary> As Unity reads a component from its file: a plain field the file leaves out reads empty, a reference null. </summary>
		static object Empty(object o)
		{
			foreach (FieldInfo f in SceneManagement.SceneFiller.SerializedFields(o.GetType()))
				if (f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != o.GetType())
					f.SetValue(o, f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0)
						: f.FieldType.GetConstructor(Type.EmptyTypes) != null ? Empty(Activator.CreateInstance(f.FieldType)) : null);
			return o;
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
				return Empty(v);
			}
			return t.IsEnum && j.GetValueKind() == JsonValueKind.String ? Enum.Parse(t, (string)j) : j.Deserialize(t);
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}
