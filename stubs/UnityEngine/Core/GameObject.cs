// Stand-in for UnityEngine.GameObject (engine stand-in): hierarchy, active state, components, Find, tags.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Scene sceneOf;
		bool activeSelfFlag = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			sceneMade = EngineLoop.suspended > 0;
			AttachTransform();
			sceneOf = SceneManager.GetActiveScene();
			sceneOf.data?.roots.Add(this);
			foreach (Type t in types) AddComponent(t);
		}
		GameObject(bool bare) { }

		void AttachTransform()
		{
			RectTransform t = new RectTransform();
			t.gameObjectRef = this;
			components.Add(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool isStatic { get; set; }
		public Scene scene { get { return transform.root.gameObject.sceneOf; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool before = activeInHierarchy;
			activeSelfFlag = value;
			EngineLoop.ActiveChanged(this, before);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = this;
			c.name = name;
			components.Add(c);
			EngineLoop.ComponentAdded(c);
			return c;
		}

		internal IEnumerable<Component> Live() { return components.Where(c => !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary> Made in place of a scene file's object: it carries the engine and asset components the scripts ask it for. </summary>
		internal bool sceneMade;
		public Component GetComponent(Type type)
		{
			Component c = Live().FirstOrDefault(type.IsInstanceOfType);
			return c == null && sceneMade && SceneFiller.SuppliedOnDemand(type) ? SceneFiller.Supply(this, type) : c;
		}
		public Component GetComponent(string type) { return Live().FirstOrDefault(c => c.GetType().Name == type); }
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
		public T[] GetComponents<T>() { return Live().OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
			return found == null && sceneMade ? GetComponent<T>() : found;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.Live().OfType<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			for (Transform t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in Live().ToArray()) EngineLoop.Call(c, methodName, value);
		}

		internal static IEnumerable<GameObject> AllObjects()
		{
			foreach (Scene s in SceneManager.AllScenes())
				foreach (GameObject root in s.data.roots.ToArray())
					foreach (GameObject go in root.SelfAndDescendants()) yield return go;
		}
		internal static IEnumerable<GameObject> AllActive() { return AllObjects().Where(g => g.activeInHierarchy); }
		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject go in child.gameObject.SelfAndDescendants()) yield return go;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in SceneManager.AllScenes().SelectMany(s => s.data.roots).ToArray())
					if (root.name == parts[0] && root.activeInHierarchy)
					{
						Transform t = root.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return AllActive().FirstOrDefault(g => g.name == name);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return AllActive().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return AllActive().Where(g => g.tag == tag).ToArray(); }

		// Instantiate: a copy of the tree; references into the copied tree point at the copies.
		internal static GameObject CloneTree(GameObject original, Transform parent, bool worldPositionStays)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CopyNode(original, map);
			clone.name = original.name + "(Clone)";
			clone.sceneOf = SceneManager.GetActiveScene();
			if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
			else clone.sceneOf.data.roots.Add(clone);
			foreach (Object o in map.Values)
				if (o is Component c) ComponentCopy.Remap(c, map);
			if (clone.activeInHierarchy) EngineLoop.ActiveChanged(clone, false);
			return clone;
		}
		static GameObject CopyNode(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(true);
			copy.name = src.name;
			copy.tag = src.tag;
			copy.layer = src.layer;
			copy.sceneMade = src.sceneMade;
			copy.activeSelfFlag = src.activeSelfFlag;
			map[src] = copy;
			foreach (Component c in src.Live())
			{
				Component cc = ComponentCopy.Copy(c);
				cc.gameObjectRef = copy;
				copy.components.Add(cc);
				EngineLoop.Register(cc);
				map[c] = cc;
			}
			Transform t = copy.transform;
			t.ResetHierarchy();
			foreach (Transform child in src.transform.children)
			{
				GameObject cg = CopyNode(child.gameObject, map);
				cg.transform.parentRef = t;
				t.children.Add(cg.transform);
			}
			return copy;
		}
	}
}
