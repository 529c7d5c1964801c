/*
 * Each frame places top at local x 313.4 when state is true, or at x 0 otherwise, keeping y and z;
 * quick-set mode in TopUI forces state to true.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// 描述：选择产品的右侧面板
/// </summary> 
public class UIRight : MonoBehaviour {

	public static UIRight Self;
	public GameObject top;
	public bool state;//top在左右的状态
	public GameObject GO_texture;//窗口展示
    //初始化
    void Awake() {
		Self = this;
	}
	//面板隐藏、显示设置接口
	public void OnHide()
	{
		//判断与正常的展示窗口是否一致（隐藏全部显示按钮）
		if (state == true)
		{
			top.transform.localPosition = new Vector3(313.4f, top.transform.localPosition.y, top.transform.localPosition.z);
		}
		//一致
		else
		{
			top.transform.localPosition = new Vector3(0, top.transform.localPosition.y, top.transform.localPosition.z);
		}
	}
	void Update()
	{
		if (TopUI.Self.isQuickSet)
		{
			// State is only ever set to true here, never back to false.
			state = true;
		}
		OnHide();
	}
}
