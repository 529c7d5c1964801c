using UnityEngine;

/// <summary> 资源加载：同步创建预制体 </summary>
public static class ResourceLoader
{
    /// <summary> 在 parent 下创建 prefab 的一个实例 </summary>
    public static GameObject CreateSync(GameObject prefab, Transform parent)
    {
        return Object.Instantiate(prefab, parent);
    }
}
