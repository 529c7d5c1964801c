/*
 * Each frame moves top down by 200 units per second and clamps it at local y 0, so it comes to
 * rest there.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// 描述：底部出现弹性
/// </summary> 
public class UIUp : MonoBehaviour {
    //底部动画位置控制
	public GameObject top;
    void Update() {
		top.transform.localPosition -= Time.deltaTime * Vector3.up * 200;
		if(top.transform.localPosition.y < 0)
		{
			top.transform.localPosition = new Vector3(top.transform.localPosition.x, 0, top.transform.localPosition.z);
        }
        
    }
}
