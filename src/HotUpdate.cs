/*
 * Downloads a Lua script packed in an asset bundle and runs it in one XLua environment that lives
 * as long as this component. Start asks NetProbably for the "HotUpdateMain" item, and its callback
 * starts LoadHotUpdate. LoadHotUpdate builds the bundle address from the returned data, loads a
 * text asset named after the first item's apptype and executes its bytes. OnDestroy lets the
 * script clean up through its global Dispose before the environment is disposed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using XLua;

public class HotUpdate : ASingletonObject<HotUpdate>
{
    public LuaEnv luaenv;

    //使用LuaEnv保证C#层跟Lua交互的类，每次Start需要重制否则会保留上一次跑完代码的状态
    public void Awake()
    {
        luaenv = new LuaEnv();
    }

    public void Start()
    {
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("HotUpdateMain", (ogadb) => { StartCoroutine(LoadHotUpdate(ogadb)); }));
    }

    public IEnumerator LoadHotUpdate(OnGetAItemDataBack ogadb)
    {
        string url = "http://www.hotupdate.example/" + ogadb.zzd + "/";

        url += $"{ogadb.appitems[0].apptype}.unity3d";

        // Only Android and iOS add a t query value, each from its own field of the first app item.
        if (Application.platform == RuntimePlatform.Android)
        {
            url += $"?t={ogadb.appitems[0].appandroidhot}";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            url += $"?t={ogadb.appitems[0].appisohot}";
        }

        Debug.Log(url);

        using (UnityWebRequest uwr = UnityWebRequestAssetBundle.GetAssetBundle(url))
        {
            //热更
            yield return uwr.SendWebRequest();
            if (uwr.isNetworkError || uwr.isHttpError)
            {
                Debug.Log(uwr.error);
            }
            else
            {
                var luab = DownloadHandlerAssetBundle.GetContent(uwr);
                if (luab)
                {
                    var luat = luab.LoadAsset<TextAsset>($"{ogadb.appitems[0].apptype}.txt");
                    if (luat)
                    {
                        luaenv.DoString(luat.bytes);
                    }
                    else
                        Debug.LogError($"热更新失败1");
                    // Passing false releases the bundle while leaving already loaded assets in
                    // memory.
                    luab.Unload(false);
                }
                else
                    Debug.LogError($"热更新失败2");
            }
        }
    }

    public void OnDestroy()
    {
        if (luaenv != null)
        {
            luaenv.Global.Get<Action>("Dispose")?.Invoke();
            luaenv.Dispose();
        }
    }
}
