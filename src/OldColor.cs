/*
 * Records the current color and emission of each material that the open scene reports for this
 * object. UpdateColor fills the datas array. SetColor finds entries by material reference and
 * writes a new color both to the entry and to the material. UpdateColor must therefore run first:
 * while datas is still null, SetColor throws on datas.Length.
 */
using UnityEngine;
using System.Collections.Generic;

public class OldColor : ShowHideObject {
    public ColorData[] datas;

    public void UpdateColor(bool isNew = false)
    {
        List<Material> mats = ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.GetMeshRenderer(gameObject);

        // Reallocates only when there is no array yet or isNew is passed. Otherwise entries are
        // overwritten in place, so fields this method doesn't set, such as rBei, keep their
        // earlier values.
        if (datas == null || isNew)
        {
            datas = new ColorData[mats.Count];
        }

        for (int i = 0; i < mats.Count; i++)
        {
            // Entries are structs, so assigning through the array index writes the stored element
            // itself rather than a copy.
            datas[i].mat = mats[i];

            if (mats[i].shader.name.Contains("Ciconia Studio/Double Sided/Transparent/Diffuse Bump"))
            {
                if (mats[i].HasProperty("_Diffusecolor"))
                {
                    datas[i].col = mats[i].GetColor("_Diffusecolor");
                }
            }
            else
            if (mats[i].shader.name.Contains("Particles/Alpha Blended"))
            {
                if (mats[i].HasProperty("_TintColor"))
                {
                    datas[i].col = mats[i].GetColor("_TintColor");
                }
            }
            else
            if (mats[i].HasProperty("_Color"))
            {
                datas[i].col = mats[i].color;
            }
            else
            if (mats[i].HasProperty("_FaceColor"))
            {
                datas[i].col = mats[i].GetColor("_FaceColor");
            }

            // Overrides the color read above. For this shader the alpha comes from _Transparency,
            // or 0 when that property is missing, while RGB still comes from _Diffusecolor.
            if (mats[i].shader.name.Contains("Ciconia Studio/Double Sided/Transparent/Diffuse Bump"))
            {
                if (mats[i].HasProperty("_Diffusecolor"))
                {
                    float a = 0;
                    if (mats[i].HasProperty("_Transparency"))
                    {
                        a = mats[i].GetFloat("_Transparency");
                    }
                    var c = mats[i].GetColor("_Diffusecolor");
                    datas[i].col = new Color(c.r, c.g, c.b, a );

                }
            }

            if (mats[i].HasProperty("_EmissionColor"))
            {
                datas[i]._EmissionColor = mats[i].GetColor("_EmissionColor");
            }
            else
            {
                // Materials without emission record black, so the entry never keeps an emission
                // value left from an earlier update.
                datas[i]._EmissionColor = Color.black;
            }

            // This check runs last, so any material with _TintColor ends up recording
            // ColorManager.GetMaxLight of that tint, replacing whatever the earlier branches
            // stored.
            if (mats[i].HasProperty("_TintColor"))
            {
                datas[i].col = ColorManager.GetMaxLight(mats[i].GetColor("_TintColor"));
            }

            
        }
    }

    public void SetColor(Material mat, Color col)
    {
        for (int i = 0; i < datas.Length; i++)
        {
            // Matches by reference and keeps looping, so every entry that holds this material is
            // updated.
            if (datas[i].mat == mat)
            {
                datas[i].col = col;

                // This shader takes only _Diffusecolor. Other shaders get both _Color and
                // _TintColor, each only if the shader has it.
                if (mat.shader.name.Contains("Ciconia Studio/Double Sided/Transparent/Diffuse Bump"))
                {
                    if (mat.HasProperty("_Diffusecolor"))
                    {
                        mat.SetColor("_Diffusecolor", col);
                    }
                }
                else
                {
                    if (datas[i].mat.HasProperty("_Color"))
                    {
                        datas[i].mat.color = col;
                    }

                    if (datas[i].mat.HasProperty("_TintColor"))
                    {
                        datas[i].mat.SetColor("_TintColor", col);
                    }

                }
                
                
            }
        }
    }

    /// <summary>
    /// Snapshot of one material: col and _EmissionColor as recorded by UpdateColor, kept alongside
    /// the material they came from.
    /// </summary>
    public struct ColorData
    {
        public Color col;
        public Color _EmissionColor;
        public Material mat;
        public float rBei, gBei, bBei;
    }
}
