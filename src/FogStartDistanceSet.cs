/*
 * Applies the inspector fog start distance to RenderSettings on Start and restores the earlier
 * value on OnDestroy.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class FogStartDistanceSet : ShowHideObject
{
    /// <summary>
    /// 被本脚本替换前, 远雾效果的起始距离
    /// </summary>
    float oldFogStartDistance;

    /// <summary>
    /// 远雾效果的起始距离
    /// </summary>
    public float fogStartDistance;

    void Start()
    {
        // Read before the write below, or OnDestroy would put back this component's own distance.
        oldFogStartDistance = RenderSettings.fogStartDistance;
        RenderSettings.fogStartDistance = fogStartDistance;
    }

    void OnDestroy()
    {
        RenderSettings.fogStartDistance = oldFogStartDistance;
    }

    /// <summary>
    /// 记录当前远雾效果的起始位置
    /// </summary>
    [ContextMenu("记录一下")]
    public void JiLu()
    {
        fogStartDistance = RenderSettings.fogStartDistance;
    }
}
