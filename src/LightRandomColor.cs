/*
 * Cycles a light object's color on a timer. Every speed seconds it asks the open scene for a
 * random color within the object's ColorRange. It applies that color to a beam material, each
 * child Light and every material on the child MeshRenderers. Rest sets the same targets back to a
 * faint white.
 */
using UnityEngine;

public class LightRandomColor : ShowHideObject
{
    /// <summary>
    /// Seconds between color changes. Update resets t to 0 rather than subtracting, so with 0.5 and
    /// a frame landing at t = 0.52, the 0.02 overshoot is dropped and the next interval starts from
    /// zero.
    /// </summary>
    public float speed = .5f;
    float t;
    public ObjectData objData;
    MeshRenderer meshRender;
    MeshRenderer[] mrs;
    ColorRange colRange;


    void Start()
    {
        meshRender = GetComponent<MeshRenderer>();
        if(meshRender != null)
        {
            // Keeps the renderer only when both its shader name and its material name contain
            // LightBeam. Otherwise it is cleared, so the beam-specific color writes in Rest and
            // Update are skipped.
            if (!meshRender.material.shader.name.Contains("LightBeam") || !meshRender.material.name.Contains("LightBeam"))
                meshRender = null;
        }

        mrs = gameObject.GetComponentsInChildren<MeshRenderer>();

        colRange = GetComponent<ColorRange>();

        if (colRange == null)
        {
            // Falls back to a ColorRange on a parent when the object has none of its own.
            colRange = gameObject.transform.GetComponentInParent<ColorRange>();
        }
    }


    public void Rest()
    {
        Color c = new Color(1, 1, 1, 0.19f);
        if (meshRender != null)
        {
            meshRender.material.color = c;
        }

        Light[] lits = transform.GetComponentsInChildren<Light>();

        if (lits != null)
        {
            for (int i = 0; i < lits.Length; i++)
            {
                lits[i].color = c;
            }
        }


        // Re-collects the child renderers, so Update afterwards also covers renderers added after
        // Start.
        mrs = gameObject.GetComponentsInChildren<MeshRenderer>();

        if (mrs != null)
        {
            for (int i = 0; i < mrs.Length; i++)
            {
                for (int j = 0; j < mrs[i].materials.Length; j++)
                {
                    // Particle shaders take their color through _TintColor. The current alpha is
                    // read back and kept, so only RGB turns white.
                    if (mrs[i].materials[j].shader.name.Contains("Particles"))
                        mrs[i].materials[j].SetColor("_TintColor", new Color(1f,1f,1f, mrs[i].materials[j].GetColor("_TintColor").a));
                    else
                        mrs[i].materials[j].color = c;
                }
            }
        }
    }


    void Update()
    {
        t += Time.deltaTime;
        if(t >= speed)
        {
            t = 0;

            Color col = ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.GetRandomColor(colRange);

            if (meshRender != null)
            {
                meshRender.material.color = col;
            }

            Light[] lits = transform.GetComponentsInChildren<Light>();

            if (lits != null)
            {
                for (int i = 0; i < lits.Length; i++)
                {
                    lits[i].color = col;

                    if (objData.LightRandomCookie)
                    {
                        // Random.Range with ints excludes the upper bound, so the index stays
                        // below the texture list's Count.
                        lits[i].cookie = ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.tex2dDengGuang[Random.Range(0, ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.tex2dDengGuang.Count)];
                    }

                }
            }

            if (mrs != null)
            {
                for (int i = 0; i < mrs.Length; i++)
                {
                    for (int j = 0; j < mrs[i].materials.Length; j++)
                    {
                        // Same particle rule as in Rest: RGB comes from the new color while each
                        // material keeps its own tint alpha.
                        if (mrs[i].materials[j].shader.name.Contains("Particles"))
                            mrs[i].materials[j].SetColor("_TintColor", new Color(col.r, col.g, col.b, mrs[i].materials[j].GetColor("_TintColor").a));
                        else
                            mrs[i].materials[j].color = col;
                    }
                }
            }
        }
    }
}
