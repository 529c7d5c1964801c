using System.Collections;
using UnityEngine;

/// <summary> 打开方案时把资源里的物体放进场景 </summary>
public static class ShowScene
{
    /// <summary> 在 parent 下（为空时放在场景根上）创建 o 的实例并返回 </summary>
    public static GameObject OpenSceneTransform(Object o, GameObject parent)
    {
        // A null or destroyed parent puts the copy at the scene root.
        return (GameObject)Object.Instantiate(o, parent ? parent.transform : null);
    }

    /// <summary> 换天空：下载 path 对应的天空资源，创建在 parent 下并打上 tag </summary>
    public static IEnumerator ChangeTheSky(string path, string tag, GameObject parent)
    {
        string url = ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.GetServerPath(path, true);
        // With no server path there is nothing to download, and the sky stays as it is.
        if (url == null)
        {
            yield break;
        }
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(www.error);
                yield break;
            }
            AssetBundle up = www.assetBundle;
            // Assets are found by their full project path: path "sky/blue" gives
            // "Assets/AssetBundles/sky/blue.prefab".
            Object o = up.LoadAsset("Assets/AssetBundles/" + path + ".prefab");
            if (o != null && parent)
            {
                OpenSceneTransform(o, parent).tag = tag;
            }
            // Runs even when nothing matched; a bundle that is still loaded cannot be loaded
            // again. False keeps the copy just made.
            up.Unload(false);
        }
    }
}
