/*
 * Each time the component is enabled, it resets its object list and color list to new, empty
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix]
public class MaterialEmission : MonoBehaviour {
    List<GameObject> allGo;
    List<Color> c;

    // Use this for initialization
    private void OnEnable() {
        c = new List<Color>();
        allGo = new List<GameObject>();
        c.Clear();
        allGo.Clear();
    }
}
