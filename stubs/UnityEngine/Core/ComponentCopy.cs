// Engine stand-in: copying a component for Instantiate, as Unity's serializer copies it: serialized values are copied,
// serializable plain objects (UnityEvents, lists, the project's [Serializable] classes and structs) are new copies without
// runtime listeners, and references into the copied tree, also those inside such plain objects, are pointed at the copies.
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
		static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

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
					else if (!f.IsInitOnly && (v is IList || Plain(v))) f.SetValue(copy, Walk(v, o => o, 0));
				}
			return copy;
		}

		internal static void Remap(Component c, Dictionary<Object, Object> map)
		{
			Func<Object, Object> to = o => map.TryGetValue(o, out Object m) ? m : o;
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
				{
					object v = f.GetValue(c);
					if (v is Object o && !(v is Transform && f.Name == "parentRef")) f.SetValue(c, to(o));
					else if (!f.IsInitOnly && f.Name != "children" && (v is IList || Plain(v))) f.SetValue(c, Walk(v, to, 0));
				}
		}

		/// <summary> The project's own [Serializable] classes and structs, which Unity serializes inline. </summary>
		static bool Plain(object v)
		{
			Type t = v?.GetType();
			return t != null && t.IsSerializable && !t.IsPrimitive && !t.IsEnum && t.Assembly != typeof(Object).Assembly && t.Assembly != typeof(object).Assembly && !(v is Delegate);
		}

		/// <summary> A copy of a list, array or plain object (to depth 10, as Unity's serializer), its object references passed through to. </summary>
		static object Walk(object v, Func<Object, Object> to, int depth)
		{
			if (v is Object o) return to(o);
			if (depth > 10) return v;
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				if (a.GetType().GetElementType().IsPrimitive) return copy;
				for (int i = 0; i < a.Length; i++) copy.SetValue(Walk(a.GetValue(i), to, depth + 1), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(Walk(e, to, depth + 1));
				return copy;
			}
			if (!Plain(v)) return v;
			object p = clone.Invoke(v, null);
			foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(p, Walk(f.GetValue(v), to, depth + 1));
			return p;
		}
	}
}
