/*
 * Reruns LoadView2 on enable and whenever the count of TopUI.allGameObjects differs from the
 * shared UIPriceTag.lastObjectCount.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary> 
/// 描述：展示创建好的产品内容到面板2
/// </summary> 
public class UIPriceView2 : MonoBehaviour
{
	void OnEnable()
	{
		LoadView2();
	}
	//初始化
	public void LoadView2()
	{
		for (int m = 0; m < TopUI.types.Count; m++)
		{
			for (int k = 0; k < TopUI.allGameObjects.Count; k++)
			{
				if(TopUI.allGameObjects[k].GetComponent<ObjectData>().type == TopUI.types[m])
				{
					continue;
				}
			}
		}
	}

	void Update()
	{
		if (UIPriceTag.lastObjectCount != TopUI.allGameObjects.Count)
		{
			LoadView2();
			// Storing the new count after reloading stops the reload from repeating on the next
			// frame.
			UIPriceTag.lastObjectCount = TopUI.allGameObjects.Count;
		}
	}
}
