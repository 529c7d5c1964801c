/*
 * Keeps one of these panels active at a time: enabling one hides the previous, unless InvalidOneic
 * skips it once.
 */
using UnityEngine;
 

public class OneUI : MonoBehaviour
{
	private static GameObject Self;

	public bool InvalidOneic;

	public void OnEnable()
	{
		if (InvalidOneic)
		{
			InvalidOneic = false;
			return;
		}
		if (Self != null && Self != base.gameObject)
		{
			Self.SetActive(false);
		}
		Self = base.gameObject;
	}
}
