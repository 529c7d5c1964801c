/*
 * On each enable, collects the ColorTag components under the first object returned by the design
 * panel's GetObject into a local list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelSelectColor : MonoBehaviour
{
    private void OnEnable()
    {
        List<GameObject> objects = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.GetObject();
        if (objects != null)
        {
            List<ColorTag> list = new List<ColorTag>();
            // Only objects[0] is searched, and the default overload also includes that object
            // itself but skips inactive children.
            ColorTag[] componentsInChildren = objects[0].GetComponentsInChildren<ColorTag>();
            for (int i = 0; i < componentsInChildren.Length; i++)
            {
                list.Add(componentsInChildren[i]);
            }
        }
    }
}
