/*
 * On enable, sets the shared UIRight state flag and logs any exception.
 */
using UnityEngine;

public class DingDanInfo : MonoBehaviour
{
	private void OnEnable()
	{
		try
		{
			UIRight.Self.state = true;
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex);
		}
	}
}
