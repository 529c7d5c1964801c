/*
 * Serializable pair of a name and a TextMeshPro font asset, declared under the same name as
 * TMPro's type.
 */
using System;
using TMPro;

[Serializable]
public struct TMP_FontAsset
{
    public string name;
    /// <summary>
    /// Fully qualified because inside this struct a bare TMP_FontAsset would name the struct
    /// itself.
    /// </summary>
    public TMPro.TMP_FontAsset font;
}
