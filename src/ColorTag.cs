/*
 * At start, replaces each assigned entry in mat with the matching material taken from this
 * object's renderers.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorTag : MonoBehaviour
{
    public Material[] mat;
    public string type = string.Empty;

    void Start()
    {

        List<Material> materials;
        // Both branches fetch the same list. The method returns early, leaving mat unchanged, only
        // when UIManager and CanvasSpaceOverlay are both absent.
        if (UIManager.Self)
        {
            materials = ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.GetMeshRenderer(gameObject);

        }
        else
        {
            if (ASingletonObject<CanvasSpaceOverlay>.Instance)
            {
                materials = ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.GetMeshRenderer(gameObject);
            }
            else
            {
                return;
            }
        }
        for (int i = 0; i < mat.Length; i++)
        {
            for (int j = 0; j < materials.Count; j++)
            {
                // Matching uses a name substring, so "Red (Instance)" replaces "Red". The first
                // match wins, and null slots are skipped.
                if (mat[i] != null && materials[j].name.Contains(mat[i].name))
                {
                    mat[i] = materials[j];
                    break;
                }
            }
        }
    }
}
