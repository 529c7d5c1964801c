/*
 * Publishes itself as Self and, on enable, records the current object count in
 * UIPriceTag.lastObjectCount.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// 描述：展示创建好的产品内容到面板2
/// </summary> 
public class UIPriceView1 : MonoBehaviour {
	public static UIPriceView1 Self;
	//初始化
	void Awake() {
		Self = this;
	}

	void OnEnable () {
		UIPriceTag.lastObjectCount = TopUI.allGameObjects.Count;
	}
	
	
}
