/*
 * Shape of a C# function callable from Lua: it takes the state pointer and returns an int, which
 * in the Lua C API is the number of results pushed.
 */
using System;


namespace XLua.LuaDLL
{
	public delegate int lua_CSFunction(System.IntPtr L);
}
