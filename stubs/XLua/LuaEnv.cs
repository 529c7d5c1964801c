// Stand-in for the xLua runtime's LuaEnv: runs Lua through MoonSharp; only the members src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using MoonSharp.Interpreter;

namespace XLua
{
	public class LuaEnv : IDisposable
	{
		static readonly List<Action<LuaEnv, ObjectTranslator>> initers = new List<Action<LuaEnv, ObjectTranslator>>();

		static LuaEnv()
		{
			// MoonSharp takes the engine stand-in for Unity and reports on the console that Unity's script loader is
			// missing; scripts come from DoString here, so that report is left out.
			System.IO.TextWriter console = Console.Out;
			Console.SetOut(System.IO.TextWriter.Null);
			try { Script.DefaultOptions.ScriptLoader = new MoonSharp.Interpreter.Loaders.FileSystemScriptLoader(); }
			finally { Console.SetOut(console); }
		}

		internal Script script = new Script();
		internal readonly ObjectTranslator translator = new ObjectTranslator();

		public LuaTable Global { get; }

		public LuaEnv()
		{
			Global = new LuaTable(script.Globals, this);
			// xLua's print goes to the Unity log.
			script.Options.DebugPrint = s => UnityEngine.Debug.Log("LUA: " + s);
			foreach (var initer in initers)
			{
				initer(this, translator);
			}
		}

		public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer)
		{
			initers.Add(initer);
		}

		/// <summary>
		/// Returns nothing and takes no env table here; xLua's DoString returns the chunk's results
		/// as object[].
		/// </summary>
		public void DoString(string chunk, string chunkName = "chunk")
		{
			script.DoString(chunk, null, chunkName);
		}

		public void DoString(byte[] chunk, string chunkName = "chunk")
		{
			DoString(Encoding.UTF8.GetString(chunk), chunkName);
		}

		/// <summary>
		/// Only drops the script; xLua's Dispose closes the Lua state.
		/// </summary>
		public void Dispose()
		{
			script = null;
		}

		internal object ToCS(DynValue v, Type t)
		{
			if (v.IsNil())
			{
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			}
			if (v.Type == DataType.Function && typeof(Delegate).IsAssignableFrom(t))
			{
				var invoke = t.GetMethod("Invoke");
				var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
				var args = Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object))));
				Expression body = Expression.Call(Expression.Constant(this), typeof(LuaEnv).GetMethod(nameof(Call), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance), Expression.Constant(v), Expression.Constant(invoke.ReturnType), args);
				return Expression.Lambda(t, invoke.ReturnType == typeof(void) ? body : Expression.Convert(body, invoke.ReturnType), ps).Compile();
			}
			if (v.Type == DataType.Table && translator.bridgeCreators.TryGetValue(t, out var create))
			{
				return create(v.Table, this);
			}
			return v.ToObject(t);
		}

		object Call(DynValue function, Type returnType, object[] args)
		{
			var r = script.Call(function, args);
			return returnType == typeof(void) ? null : ToCS(r.Type == DataType.Tuple ? (r.Tuple.Length > 0 ? r.Tuple[0] : DynValue.Nil) : r, returnType);
		}
	}
}
