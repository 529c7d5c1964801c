// Engine stand-in: copying a component for Instantiate, as Unity's serializer copies it: serialized values are copied,
// serializable plain objects (UnityEvents, lists) are new copies without runtime listeners, and references into the
// copied tree are pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class ComponentCopy
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Component Copy(Component c)
		{
			Component copy = (Component)c.CloneObject();
			if (copy is MonoBehaviour mb)
			{
				typeof(MonoBehaviour).GetField("coroutines", All).SetValue(mb, new List<Coroutine>());
				typeof(MonoBehaviour).GetField("invocations", All).SetValue(mb, new List<EngineLoop.Invocation>());
			}
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
				{
					object v = f.GetValue(c);
					if (v is UnityEventBase) f.SetValue(copy, Activator.CreateInstance(v.GetType()));
					else if (v is IList list && !(v is Array) && list.GetType().IsGenericType) f.SetValue(copy, Activator.CreateInstance(list.GetType(), list));
					else if (v is Array a && !f.IsInitOnly) f.SetValue(copy, a.Clone());
				}
			return copy;
		}

		internal static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
				{
					object v = f.GetValue(c);
					if (v is Object o && !(v is Transform && f.Name == "parentRef")) { if (map.TryGetValue(o, out Object m)) f.SetValue(c, m); }
					else if (v is IList list && f.Name != "children")
						for (int i = 0; i < list.Count; i++)
							if (list[i] is Object e && map.TryGetValue(e, out Object m)) list[i] = m;
				}
		}
	}
}
