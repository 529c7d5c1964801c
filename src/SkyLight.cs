/*
 * Data-only component holding one float intensity setting and no behaviour.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class SkyLight : MonoBehaviour {

    /// <summary>
    /// 平行光强度
    /// </summary>
    public float lightIntensity;
}
