/*
 * On start, binds clicks on this object's Button, when one exists, to the shared CanvasDesign
 * instance's IsVipFunction handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class IfDoCollection : MonoBehaviour
{
	public string type;

	public string daojuName;

	public GameObject objCollect;

	private void Start()
	{
		Button component = GetComponent<Button>();
		if (component)
		{
			component.onClick.AddListener(ASingletonObject<CanvasDesign>.Instance.IsVipFunction);
		}
	}
}
