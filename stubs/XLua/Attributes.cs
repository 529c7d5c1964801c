// Stand-in for the xLua runtime's code-generation attributes: marks only, as src/ uses them.
using System;

namespace XLua
{
	public class HotfixAttribute : Attribute
	{
	}

	public class LuaCallCSharpAttribute : Attribute
	{
	}
}
