/*
 * Its static constructor queues an initializer with LuaEnv that registers a bridge creator for
 * System.Collections.IEnumerator on each environment's translator.
 */
using XLua;

namespace XLua.CSObjectWrap
{
    public class XLua_Gen_Initer_Register__
    {
        static XLua_Gen_Initer_Register__()
        {
            LuaEnv.AddIniter(Init);
        }

        static void Init(LuaEnv luaenv, ObjectTranslator translator)
        {
                        // Pairs the interface type with the factory the translator calls to build
                        // its bridge.
                        translator.AddInterfaceBridgeCreator(typeof(System.Collections.IEnumerator), SystemCollectionsIEnumeratorBridge.__Create);
        }
    }
}
