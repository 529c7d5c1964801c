/*
 * Lua collector options with implicit values 0 to 7 in the declared order, so reordering the
 * members changes their numbers.
 */
namespace XLua
{
    public enum LuaGCOptions
    {
        LUA_GCSTOP,
        LUA_GCRESTART,
        LUA_GCCOLLECT,
        LUA_GCCOUNT,
        LUA_GCCOUNTB,
        LUA_GCSTEP,
        LUA_GCSETPAUSE,
        LUA_GCSETSTEPMUL
    }
}
