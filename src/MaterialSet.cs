/*
 * Holds materials plus a custom texture with its offset and scale settings.
 */
using UnityEngine;

public class MaterialSet : ShowHideObject {

    public Material[] mats;
    public bool ifHaveChanged;

    public bool ifCustom;
    public Texture tex;
    public float Offset_x, Offset_y, Scale_x = 1, Scale_y = 1;
}
