/*
 * Resets go_Up to its parent's origin whenever the object wakes, starts or is enabled, and offers
 * a static helper that brightens a colour.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour {
    public GameObject go_Up;
	// Use this for initialization
	void Awake () {
        go_Up.transform.localPosition = Vector3.zero;
	}

    private void Start()
    {
        go_Up.transform.localPosition = Vector3.zero;
    }

    private void OnEnable()
    {
        go_Up.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 获取最大亮度的颜色
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static Color GetMaxLight(Color c)
    {
        // Adds 0.01 to every channel until any one reaches 1, then clamps. For example, (0.5, 0.2,
        // 0.1) gains about 0.5 per channel, giving roughly (1, 0.7, 0.6). Alpha is left unchanged.
        while (c.r < 1 && c.g < 1 && c.b < 1)
        {
            c.r += 0.01f;
            c.g += 0.01f;
            c.b += 0.01f;
        }
        c.r = Mathf.Clamp01(c.r);
        c.g = Mathf.Clamp01(c.g);
        c.b = Mathf.Clamp01(c.b);
        return c;
    }
}
