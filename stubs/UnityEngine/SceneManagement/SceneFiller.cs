// Engine stand-in: does what a scene file does. Fills the serialized fields of the components a declared scene holds
// with plain new objects named after the field (a child with the component for a component field, the scene's
// one instance for a project type it already holds, a blank placeholder for art), and serialized plain fields
// (strings, lists, arrays, UnityEvents and other serializable classes) as Unity's deserializer leaves them: never null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public static class SceneFiller
	{
		/// <summary> Objects of these types start inactive, as the scene leaves its panels until the code shows them. </summary>
		public static Func<Type, bool> StartsHidden = t => false;
		/// <summary> How many elements an array or list field of objects gets (default none). </summary>
		public static Func<FieldInfo, int> ElementCount = f => 0;
		/// <summary> Called for each component the scene holds once its fields are filled, for what a scene sets beyond plain objects. </summary>
		public static Action<Component> Filled = c => { };

		static readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
		static readonly HashSet<Component> done = new HashSet<Component>();

		internal static void FillScene(Scene scene)
		{
			shared.Clear();
			done.Clear();
			List<Component> all = SceneManager.AllScenes().SelectMany(s => s.GetRootGameObjects())
				.SelectMany(r => r.GetComponentsInChildren<Component>(true)).ToList();
			foreach (Component c in all) if (IsShared(c.GetType()) && !shared.ContainsKey(c.GetType())) shared[c.GetType()] = c;
			foreach (Component c in scene.GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Component>(true)).ToArray()) Fill(c);
		}

		/// <summary> An engine or asset component a scene object would have had when a script asks for it. </summary>
		internal static bool SuppliedOnDemand(Type t) { return typeof(Component).IsAssignableFrom(t) && Concrete(t) != null && !typeof(Transform).IsAssignableFrom(t); }
		static Type Concrete(Type t) { return t.IsAbstract ? t.Assembly.GetTypes().Where(x => !x.IsAbstract && t.IsAssignableFrom(x)).OrderBy(x => x.Name).FirstOrDefault() : t; }

		/// <summary> Adds to a scene object the component a script asks it for, filled as the scene would have it. </summary>
		internal static Component Supply(GameObject go, Type type)
		{
			bool building = EngineLoop.suspended > 0;
			int before = go.transform.childCount;
			EngineLoop.Suspend();
			Component c = go.AddComponent(Concrete(type));
			try
			{
				shared.Clear();
				done.Clear();
				foreach (Component one in SceneManager.AllScenes().SelectMany(s => s.GetRootGameObjects()).SelectMany(r => r.GetComponentsInChildren<Component>(true)))
					if (IsShared(one.GetType()) && !shared.ContainsKey(one.GetType())) shared[one.GetType()] = one;
				Fill(c);
			}
			finally { EngineLoop.Resume(new GameObject[0]); }
			if (!building && go.activeInHierarchy)
			{
				EngineLoop.Wake(c);
				for (int i = before; i < go.transform.childCount; i++) EngineLoop.ActiveChanged(go.transform.GetChild(i).gameObject, false);
			}
			return c;
		}

		/// <summary> The child a script looks for by name on a scene object, made as the scene would have it. </summary>
		internal static Transform SupplyChild(Transform parent, string name)
		{
			EngineLoop.Suspend();
			try { return Child(name, parent); }
			finally { EngineLoop.Resume(new GameObject[0]); }
		}

		static bool IsShared(Type t) { return string.IsNullOrEmpty(t.Namespace) && t.Assembly != typeof(Object).Assembly; }

		public static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly) yield return f;
		}

		static void Fill(Component c)
		{
			if (!done.Add(c)) return;
			if (c.GetType().Assembly == typeof(Object).Assembly) EngineLoop.Call(c, "Reset");
			else
				foreach (FieldInfo f in SerializedFields(c.GetType()))
				{
					object value = f.GetValue(c);
					if (value is Object o ? (bool)o : value != null && !(value is IList l && l.Count == 0 && ElementCount(f) > 0)) continue;
					object made = Make(f.FieldType, f.Name, c.transform, f);
					if (made != null) f.SetValue(c, made);
				}
			Filled(c);
		}

		static object Make(Type type, string name, Transform parent, FieldInfo f)
		{
			if (type == typeof(string)) return "";
			if (type.IsArray)
			{
				Type e = type.GetElementType();
				int n = typeof(Object).IsAssignableFrom(e) ? ElementCount(f) : 0;
				Array a = Array.CreateInstance(e, n);
				for (int i = 0; i < n; i++) a.SetValue(Make(e, name + i, parent, null), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				int n = typeof(Object).IsAssignableFrom(e) ? ElementCount(f) : 0;
				for (int i = 0; i < n; i++) list.Add(Make(e, name + i, parent, null));
				return list;
			}
			if (type == typeof(GameObject)) return Child(name, parent).gameObject;
			if (type == typeof(Transform) || type == typeof(RectTransform)) return Child(name, parent);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if ((type = Concrete(type)) == null) return null;
				// An element of an array or list is an object of its own; a field gets the scene's one instance.
				if (f != null && shared.TryGetValue(type, out Component existing)) return existing;
				Transform t = Child(name, parent);
				Component made = t.gameObject.AddComponent(type);
				if (f != null && IsShared(type)) shared[type] = made;
				if (StartsHidden(type)) t.gameObject.SetActive(false);
				Fill(made);
				return made;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
				Object art = (Object)Activator.CreateInstance(type, true);
				art.name = name;
				return art;
			}
			if (type.IsClass && !type.IsAbstract && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				// Its own plain fields are deserialized too (one of its own type is left, where Unity stops at its depth limit).
				object o = Activator.CreateInstance(type);
				foreach (FieldInfo g in SerializedFields(type))
					if (g.GetValue(o) == null && g.FieldType != type && !typeof(Object).IsAssignableFrom(g.FieldType)) g.SetValue(o, Make(g.FieldType, g.Name, parent, g));
				return o;
			}
			return null;
		}

		static Transform Child(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			return go.transform;
		}
	}
}
