/*
 * Restores normal game speed (timeScale 1) whenever this component is disabled.
 */
using UnityEngine;

public class TheTwoBtnOfGoAround : MonoBehaviour
{
	private void OnDisable()
	{
		Time.timeScale = 1f;
	}
}
