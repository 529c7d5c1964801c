// Stand-in for the xLua runtime's generated IEnumerator bridge: a Lua table with MoveNext/Current/Reset seen as an IEnumerator.
using System.Collections;
using MoonSharp.Interpreter;

namespace XLua.CSObjectWrap
{
	public class SystemCollectionsIEnumeratorBridge : LuaBase, IEnumerator
	{
		public SystemCollectionsIEnumeratorBridge(Table table, LuaEnv env) : base(table, env)
		{
		}

		public static LuaBase __Create(Table table, LuaEnv env)
		{
			return new SystemCollectionsIEnumeratorBridge(table, env);
		}

		public object Current
		{
			get { return luaTable.Get("Current").ToObject(); }
		}

		public bool MoveNext()
		{
			return luaEnv.script.Call(luaTable.Get("MoveNext"), luaTable).CastToBool();
		}

		public void Reset()
		{
			luaEnv.script.Call(luaTable.Get("Reset"), luaTable);
		}
	}
}
