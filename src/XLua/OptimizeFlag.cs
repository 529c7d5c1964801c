/*
 * XLua flags enum in which Default is 0, meaning no flags, and PackAsTable is bit 1.
 */
using System;

namespace XLua
{
    [Flags]
	public enum OptimizeFlag 
	{
		Default = 0,
		PackAsTable = 1
	}
}
