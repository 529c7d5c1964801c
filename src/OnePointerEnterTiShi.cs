/*
 * Shows a tip string in a TextMeshPro label, and a static call destroys every such tip in the
 * scene.
 */
using TMPro;
using UnityEngine;

public class OnePointerEnterTiShi : ShowHideObject
{
    public TextMeshProUGUI textTiShi;

    public void Init(string tiShi)
    {
       textTiShi.text = tiShi;
    }

    public static void CloseAll()
    {
        // By default this finds only active objects.
        OnePointerEnterTiShi[] shiis = FindObjectsOfType<OnePointerEnterTiShi>();
        for (int i = 0; i < shiis.Length; i++)
        {
            Destroy(shiis[i].gameObject);
        }
    }
}
