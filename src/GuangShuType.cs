/*
 * Wires two buttons that load light model lists. Each handler reads category IDs from a
 * OneGetDatsButton on its button and requests the list through AllDats. It then passes the results
 * to UIView as static lights, of the beam type or the scattered type respectively.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置文件类型
/// 主要是用于判断选择的光是什么光
/// </summary>
public class GuangShuType : MonoBehaviour
{
	public Button btnguangshu;
	public Button btnsanguang;

	void Start()
	{
		btnguangshu.onClick.AddListener(OnClickGuangShu);
		btnsanguang.onClick.AddListener(OnClickSanGuang);
    }

	private void OnClickGuangShu()
	{
		// The button must carry a OneGetDatsButton, whose IDs stay at -1 unless they are set.
		OneGetDatsButton button = btnguangshu.GetComponent<OneGetDatsButton>();
		Debug.Log(button.oneId+"\t"+button.twoId+ button.key + button.smallKey);

		AllDats.Self.GetMoXingLieBiaoi(button.oneId, button.twoId,(List<OneChanPin> c)=> {
			UIView.Self.InitLightInClass(ObjectData.LightClass.Static,ObjectData.灯光类型.光束,c);
        });
	}
	private void OnClickSanGuang()
	{
		OneGetDatsButton button = btnsanguang.GetComponent<OneGetDatsButton>();
		Debug.Log(button.oneId + "\t" + button.twoId + button.key + button.smallKey);
		AllDats.Self.GetMoXingLieBiaoi(button.oneId, button.twoId, (List<OneChanPin> c) =>
		{
		UIView.Self.InitLightInClass(ObjectData.LightClass.Static ,ObjectData.灯光类型.散光,c);
		});
	}
}
