// The engine stand-in's player loop: calls Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy as Unity does,
// steps coroutines, runs Invoke timers and deferred Destroy. The start program and the tests drive it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Invocation { public string method; public float at; public float repeat; }

		static readonly HashSet<Component> awoken = new HashSet<Component>();
		static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly HashSet<MonoBehaviour> timed = new HashSet<MonoBehaviour>();
		static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int suspended;

		// Unity's Mono carries the legacy code pages (GB2312 for zip entry names); .NET has them once registered.
		static EngineLoop() { System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance); }

		/// <summary> Set by Application.Quit. </summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary> Every error and exception logged since the last Reset. </summary>
		public static readonly List<string> Errors = new List<string>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			lock (methods)
			{
				if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				return methods[(type, name)] = m;
			}
		}

		/// <summary> Calls a message the way Unity does: by name, any access level, an exception logged and not thrown on. </summary>
		internal static object Call(Component c, string name, object arg = null)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return null;
			try
			{
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine && c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		internal static bool Awoken(Component c) { return awoken.Contains(c); }
		internal static void Track(MonoBehaviour mb) { timed.Add(mb); }

		internal static void ComponentAdded(Component c)
		{
			Register(c);
			if (suspended == 0 && c.gameObject.activeInHierarchy) Wake(c);
		}
		/// <summary> A component of the player from now on (an instantiated copy wakes once its whole tree is made). </summary>
		internal static void Register(Component c) { if (c is Behaviour b) behaviours.Add(b); }

		internal static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (awoken.Add(c)) Call(c, "Awake");
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (suspended > 0 || go.activeInHierarchy == wasActive) return;
			if (!wasActive) Activate(go);
			else Deactivate(go, true);
		}
		static void Activate(GameObject go)
		{
			if (!go.activeSelf || go.destroyed) return;
			foreach (Component c in go.Live().ToArray()) if (go.activeInHierarchy) Wake(c);
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}
		/// <summary> What leaves the active hierarchy is fixed before the first OnDisable: a child that a parent's OnDisable hides gets its own. </summary>
		static void Deactivate(GameObject go, bool root = false)
		{
			foreach (GameObject g in Leaving(go, root).ToArray())
				foreach (Component c in g.Live().ToArray())
				{
					if (c is Behaviour b && b.enabled && awoken.Contains(c)) Call(c, "OnDisable");
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				}
		}
		static IEnumerable<GameObject> Leaving(GameObject go, bool root)
		{
			if (!go.activeSelf && !root) yield break;
			yield return go;
			foreach (Transform child in go.transform.children) foreach (GameObject g in Leaving(child.gameObject, false)) yield return g;
		}

		/// <summary> Builds objects without waking them; Resume wakes everything active that was built. </summary>
		public static void Suspend() { suspended++; }
		public static void Resume(IEnumerable<GameObject> roots)
		{
			suspended--;
			if (suspended == 0) foreach (GameObject root in roots.ToArray()) if (root.activeInHierarchy) Activate(root);
		}

		internal static void ScheduleDestroy(Object obj, float t) { pendingDestroy.Add((obj, Time.time + t)); }
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				foreach (GameObject g in go.SelfAndDescendants().Reverse().ToArray())
				{
					foreach (Component c in g.Live().ToArray()) DestroyComponent(c, false);
					g.destroyed = true;
				}
				if (go.transform.parentRef != null) { go.transform.parentRef.children.Remove(go.transform); go.transform.parentRef.gone.Add(go.name); }
				else go.sceneOf.data?.roots.Remove(go);
			}
			else if (obj is Transform) DestroyNow(((Component)obj).gameObject);
			else if (obj is Component comp) DestroyComponent(comp, true);
			else obj.destroyed = true;
		}
		static void DestroyComponent(Component c, bool single)
		{
			if (single && c is Behaviour b && b.enabled && awoken.Contains(c) && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
			if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
			if (awoken.Remove(c)) Call(c, "OnDestroy");
			c.destroyed = true;
			if (single) c.gameObject.components.Remove(c);
			if (c is Behaviour bb) { behaviours.Remove(bb); started.Remove(bb); }
		}

		// ---- coroutines ----
		internal static void Step(Coroutine co)
		{
			if (co.done) return;
			object y;
			try
			{
				if (!co.routine.MoveNext()) { Finish(co); return; }
				y = co.routine.Current;
			}
			catch (Exception e) { Debug.LogException(e); Finish(co); return; }
			co.waitingOn = y;
			co.child = null;
			co.frame = Time.frameCount;
			if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
			else if (y is Coroutine c) co.child = c;
			else if (y is IEnumerator e && !(y is CustomYieldInstruction ci && !ci.keepWaiting))
			{
				Coroutine child = new Coroutine { routine = e, owner = co.owner };
				co.owner.coroutines.Add(child);
				co.child = child;
				Step(child);
			}
		}
		static void Finish(Coroutine co)
		{
			co.done = true;
			co.owner.coroutines.Remove(co);
		}
		internal static void Stop(Coroutine co) { co.done = true; co.owner.coroutines.Remove(co); if (co.child != null) Stop(co.child); }
		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object y = co.waitingOn;
			if (y is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (co.child != null) return co.child.done;
			// What it waits on is looked at from the next frame on: a routine runs once per frame.
			if (co.frame == Time.frameCount) return false;
			if (y is WaitForSeconds) return Time.time >= co.resumeAt;
			if (y is AsyncOperation op) return op.isDone;
			return true;
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b is MonoBehaviour mb && mb.coroutines.Count > 0 && !mb.destroyed)
					foreach (Coroutine co in mb.coroutines.ToArray())
						if (!co.done && Ready(co, endOfFrame)) Step(co);
		}

		// ---- the frame ----
		public static float FrameTime = 0.02f;

		/// <summary> One frame: Start, Update, coroutines, Invoke, LateUpdate, end of frame, Destroy. </summary>
		public static void Frame()
		{
			Time.Advance(FrameTime);
			foreach (Behaviour b in behaviours.ToArray())
				if (!b.destroyed && b.isActiveAndEnabled && awoken.Contains(b) && started.Add(b)) Call(b, "Start");
			foreach (Behaviour b in behaviours.ToArray())
				if (!b.destroyed && b.isActiveAndEnabled && started.Contains(b)) Call(b, "Update");
			RunCoroutines(false);
			foreach (MonoBehaviour mb in timed.ToArray()) RunInvokes(mb);
			foreach (Behaviour b in behaviours.ToArray())
				if (!b.destroyed && b.isActiveAndEnabled && started.Contains(b)) Call(b, "LateUpdate");
			RunCoroutines(true);
			SceneManagement.SceneManager.FinishPending();
			foreach (var d in pendingDestroy.Where(d => d.at <= Time.time).ToArray())
			{
				pendingDestroy.Remove(d);
				DestroyNow(d.obj);
			}
			Application.EndOfFrame();
		}
		static void RunInvokes(MonoBehaviour mb)
		{
			if (mb.destroyed) { timed.Remove(mb); return; }
			foreach (Invocation i in mb.invocations.Where(i => i.at <= Time.time).ToArray())
			{
				if (i.repeat > 0f) i.at += i.repeat; else mb.invocations.Remove(i);
				Call(mb, i.method);
			}
		}

		/// <summary> Runs frames until the condition holds or the limit is reached, giving background requests time. </summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame();
				if (HttpStandIn.Pending > 0) Thread.Sleep(2);
			}
			return condition();
		}
		public static void RunFrames(int count) { for (int i = 0; i < count; i++) { Frame(); if (HttpStandIn.Pending > 0) Thread.Sleep(2); } }

		/// <summary> Sends OnApplicationQuit/OnApplicationPause/OnApplicationFocus to every live behaviour. </summary>
		public static void Broadcast(string message, object arg = null)
		{
			foreach (Behaviour b in behaviours.ToArray()) if (!b.destroyed && awoken.Contains(b)) Call(b, message, arg);
		}

		/// <summary> Destroys every object and clears all state: a fresh player (for tests). </summary>
		public static void Reset()
		{
			// Twice: an object made while the others go (a tween runner asked for in an OnDisable) goes too.
			for (int pass = 0; pass < 2; pass++)
				foreach (GameObject go in GameObject.AllObjects().Where(g => g.transform.parentRef == null).ToArray()) DestroyNow(go);
			awoken.Clear(); started.Clear(); behaviours.Clear(); timed.Clear(); pendingDestroy.Clear(); Errors.Clear();
			QuitRequested = Application.quitAsked = false;
			suspended = 0;
			Time.ResetClock();
			Input.Reset();
			Screen.Reset();
			SceneManagement.SceneManager.ResetAll();
		}
	}
}
