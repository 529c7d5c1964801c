// Stand-in for UnityEngine.SceneManagement (engine stand-in). Scene files are not written: the start program declares
// which root objects each scene holds, and loading a scene builds them, fills their serialized fields and wakes them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	internal sealed class SceneData
	{
		public string name;
		public int buildIndex;
		public bool loaded = true;
		public readonly List<GameObject> roots = new List<GameObject>();
	}

	public struct Scene
	{
		internal SceneData data;
		internal Scene(SceneData d) { data = d; }
		public string name { get { return data?.name; } }
		/// <summary>
		/// Always built under Assets/Scenes here, whereas Unity gives the scene asset's own path.
		/// </summary>
		public string path { get { return data == null ? null : "Assets/Scenes/" + data.name + ".unity"; } }
		public int buildIndex { get { return data?.buildIndex ?? -1; } }
		public bool isLoaded { get { return data != null && data.loaded; } }
		public int rootCount { get { return data?.roots.Count ?? 0; } }
		public int handle { get { return data?.GetHashCode() ?? 0; } }
		public bool IsValid() { return data != null; }
		public GameObject[] GetRootGameObjects() { return data?.roots.Where(r => r).ToArray() ?? new GameObject[0]; }
		public static bool operator ==(Scene a, Scene b) { return a.data == b.data; }
		public static bool operator !=(Scene a, Scene b) { return a.data != b.data; }
		public override bool Equals(object o) { return o is Scene s && s.data == data; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> declared = new Dictionary<string, Action>();
		static readonly List<string> buildOrder = new List<string>();
		static readonly List<SceneData> loaded = new List<SceneData>();
		static SceneData dontDestroy;
		static SceneData active;
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;

		/// <summary> The start program says what a scene holds: build creates its root objects (they wake once built). </summary>
		public static void Declare(string name, Action build) { declared[name] = build; if (!buildOrder.Contains(name)) buildOrder.Add(name); }

		internal static IEnumerable<Scene> AllScenes()
		{
			foreach (SceneData d in loaded.ToArray()) yield return new Scene(d);
			if (dontDestroy != null) yield return new Scene(dontDestroy);
		}
		internal static void MoveToDontDestroyOnLoad(GameObject root)
		{
			if (dontDestroy == null) dontDestroy = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 };
			if (root.sceneOf.data == dontDestroy) return;
			root.sceneOf.data?.roots.Remove(root);
			root.sceneOf = new Scene(dontDestroy);
			dontDestroy.roots.Add(root);
		}

		public static int sceneCount { get { return loaded.Count; } }
		public static int sceneCountInBuildSettings { get { return buildOrder.Count; } }
		public static Scene GetSceneAt(int index) { return new Scene(loaded[index]); }
		public static Scene GetActiveScene()
		{
			if (active == null) { active = new SceneData { name = "Untitled", buildIndex = -1 }; loaded.Add(active); }
			return new Scene(active);
		}
		public static bool SetActiveScene(Scene scene) { if (!scene.isLoaded) return false; active = scene.data; return true; }
		public static Scene GetSceneByName(string name) { return new Scene(loaded.FirstOrDefault(s => s.name == name)); }
		public static Scene GetSceneByPath(string path) { return new Scene(loaded.FirstOrDefault(s => new Scene(s).path == path || s.name == path)); }

		public static void LoadScene(string name) { LoadScene(name, LoadSceneMode.Single); }
		public static void LoadScene(string name, LoadSceneMode mode) { LoadSceneAsync(name, mode); }
		public static void LoadScene(int buildIndex) { LoadScene(buildOrder[buildIndex]); }
		public static AsyncOperation LoadSceneAsync(string name) { return LoadSceneAsync(name, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int buildIndex) { return LoadSceneAsync(buildOrder[buildIndex]); }
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
		{
			if (!declared.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			bool done = false;
			AsyncOperation op = new AsyncOperation { doneWhen = () => done };
			pending.Add((name, mode, op));
			op.doneWhen = () => !pending.Any(p => p.op == op);
			return op;
		}
		public static AsyncOperation UnloadSceneAsync(string name) { return UnloadSceneAsync(loaded.FirstOrDefault(s => s.name == name || new Scene(s).path == name)); }
		public static AsyncOperation UnloadSceneAsync(Scene scene) { return UnloadSceneAsync(scene.data); }
		static AsyncOperation UnloadSceneAsync(SceneData d)
		{
			if (d == null) { Debug.LogError("Scene to unload is invalid"); return null; }
			// Unloads at once, even the last loaded scene, unlike Unity, which unloads over later
			// frames and refuses to unload the last scene.
			Unload(d);
			return new AsyncOperation();
		}
		static void Unload(SceneData d)
		{
			foreach (GameObject root in d.roots.ToArray()) EngineLoop.DestroyNow(root);
			d.loaded = false;
			loaded.Remove(d);
			if (active == d) active = loaded.FirstOrDefault();
			sceneUnloaded?.Invoke(new Scene(d));
		}

		/// <summary> Loads what was asked for during the frame, at its end, as Unity does. </summary>
		internal static void FinishPending()
		{
			while (pending.Count > 0)
			{
				var (name, mode, op) = pending[0];
				if (mode == LoadSceneMode.Single) foreach (SceneData d in loaded.ToArray()) Unload(d);
				SceneData data = new SceneData { name = name, buildIndex = buildOrder.IndexOf(name) };
				loaded.Add(data);
				SceneData previous = active;
				active = data;
				EngineLoop.Suspend();
				try { declared[name](); SceneFiller.FillScene(new Scene(data)); }
				finally { EngineLoop.Resume(data.roots); }
				if (mode == LoadSceneMode.Additive && previous != null && previous.loaded) active = previous;
				pending.RemoveAt(0);
				sceneLoaded?.Invoke(new Scene(data), mode);
				op.Complete();
			}
		}

		internal static void ResetAll()
		{
			loaded.Clear(); pending.Clear();
			dontDestroy = null; active = null;
		}
	}
}
