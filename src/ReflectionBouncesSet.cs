/*
 * Applies the inspector reflection bounce count to RenderSettings on Start and restores the
 * earlier count on OnDestroy.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class ReflectionBouncesSet : ShowHideObject
{
    /// <summary>
    /// 反射贴图的数量
    /// </summary>
    int oldReflectionBounces;

    /// <summary>
    /// 反射贴图的数量
    /// </summary>
    public int reflectionBounces;

    void Start()
    {
        // Read before the write below, or OnDestroy would put back this component's own count
        // instead of the previous one.
        oldReflectionBounces = RenderSettings.reflectionBounces;
        RenderSettings.reflectionBounces = reflectionBounces;
    }

    void OnDestroy()
    {
        RenderSettings.reflectionBounces = oldReflectionBounces;
    }

    /// <summary>
    /// 记录当反射贴图的数量
    /// </summary>
    [ContextMenu("记录一下")]
    public void JiLu()
    {
        reflectionBounces = RenderSettings.reflectionBounces;
    }
}
