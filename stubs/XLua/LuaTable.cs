// Stand-in for the xLua runtime's LuaBase, LuaTable and ObjectTranslator (on MoonSharp): only the members src/ calls.
using System;
using System.Collections.Generic;
using MoonSharp.Interpreter;

namespace XLua
{
	/// <summary>
	/// Not IDisposable here, unlike xLua's LuaBase.
	/// </summary>
	public abstract class LuaBase
	{
		protected readonly Table luaTable;
		protected readonly LuaEnv luaEnv;

		protected LuaBase(Table table, LuaEnv env)
		{
			luaTable = table;
			luaEnv = env;
		}
	}

	public class LuaTable : LuaBase
	{
		public LuaTable(Table table, LuaEnv env) : base(table, env)
		{
		}

		public T Get<T>(string key)
		{
			return (T)luaEnv.ToCS(luaTable.Get(key), typeof(T));
		}
	}

	public class ObjectTranslator
	{
		static ObjectTranslator()
		{
			new CSObjectWrap.XLua_Gen_Initer_Register__();
		}

		internal readonly Dictionary<Type, Func<Table, LuaEnv, LuaBase>> bridgeCreators = new Dictionary<Type, Func<Table, LuaEnv, LuaBase>>();

		public void AddInterfaceBridgeCreator(Type type, Func<Table, LuaEnv, LuaBase> creator)
		{
			bridgeCreators.Add(type, creator);
		}
	}
}
