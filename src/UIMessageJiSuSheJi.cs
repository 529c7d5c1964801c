/*
 * Deactivates its own GameObject on the first frame update after becoming active.
 */
using UnityEngine;

public class UIMessageJiSuSheJi : MonoBehaviour
{
	private void Update()
	{
		base.gameObject.SetActive(false); 
	}
}
