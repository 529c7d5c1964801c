/*
 * Each frame, hides theTypeList whenever it is active, keeping it closed.
 */
using TMPro;

using UnityEngine;


//这个开窗的时候关闭那个菜单
public class SelectTypeBeforeSearch : MonoBehaviour
{
	public GameObject theTypeList;

	void Update()
	{
		if (theTypeList.activeSelf)
		{
			theTypeList.SetActive(false);
		}
	}
}
