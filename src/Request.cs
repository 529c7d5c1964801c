using UnityEngine;

/// <summary> 一次给场景换材质的请求 </summary>
public class Request
{
    /// <summary>
    /// AssetLoad matches requests by reference, so the object passed in must be the same one that
    /// was queued.
    /// </summary>
    public Material material;

    public Request(Material material)
    {
        this.material = material;
    }
}
