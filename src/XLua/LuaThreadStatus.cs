/*
 * Lua status codes: LUA_OK is 0 and the errors run 1 to 5, while LUA_RESUME_ERROR sits at -1
 * outside that range.
 */
namespace XLua
{
    public enum LuaThreadStatus
    {
        LUA_RESUME_ERROR = -1,
        LUA_OK = 0,
        
        LUA_YIELD = 1,
        LUA_ERRRUN = 2,
        LUA_ERRSYNTAX = 3,
        LUA_ERRMEM = 4,
        LUA_ERRERR = 5
    }
}
