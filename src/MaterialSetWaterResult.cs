using UnityEngine;

/// <summary> 蓝天云彩材质的贴图偏移和缩放 </summary>
[System.Serializable]
public class MaterialSetWaterResult
{
    /// <summary>
    /// The defaults give an unshifted, unscaled texture: offset zero, scale one.
    /// </summary>
    public Vector2 MainTexLos = Vector2.zero;
    public Vector2 MainTexSca = Vector2.one;
    public Vector2 BumpMapLos = Vector2.zero;
    public Vector2 BumpMapSca = Vector2.one;
}
