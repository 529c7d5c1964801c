using UnityEngine;

/// <summary> 资源管理：读取程序自带（Resources 下）的模型 </summary>
public class ResourceManager
{
    private static ResourceManager instance;

    public static ResourceManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ResourceManager();
        }
        return instance;
    }

    /// <summary> 读取该路径下的模型；程序没有自带时返回 null，由调用者去下载 </summary>
    public GameObject[] LoadGameObjectAll(string path)
    {
        GameObject go = Resources.Load<GameObject>(path);
        // Resources.Load gives null for a path that is not under Resources. A found prefab becomes
        // a one-item array.
        return go ? new GameObject[] { go } : null;
    }
}
