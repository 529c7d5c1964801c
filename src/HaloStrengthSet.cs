/*
 * Applies the inspector halo strength to RenderSettings on Start and restores the earlier value on
 * OnDestroy.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class HaloStrengthSet : ShowHideObject
{
    /// <summary>
    /// 被本脚本替换前, 光晕的强度
    /// </summary>
    float oldHaloStrength;

    /// <summary>
    /// 光晕的强度
    /// </summary>
    public float haloStrength;

    void Start()
    {
        oldHaloStrength = RenderSettings.haloStrength;
        RenderSettings.haloStrength = haloStrength;
    }

    void OnDestroy()
    {
        RenderSettings.haloStrength = oldHaloStrength;
    }

    /// <summary>
    /// 记录当前光晕的强度
    /// </summary>
    [ContextMenu("记录一下")]
    public void JiLu()
    {
        // Copies the live value into the field, so a later Start reapplies the current look.
        haloStrength = RenderSettings.haloStrength;
    }
}
