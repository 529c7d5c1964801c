/*
 * Lua type tags with explicit numbers whose listed order differs from their numeric order. For
 * example, LUA_TBOOLEAN is 1 though it is listed fifth, so code must use the values, not the
 * positions.
 */
namespace XLua
{
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TBOOLEAN = 1,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
        LUA_TLIGHTUSERDATA = 2,
    }
}
