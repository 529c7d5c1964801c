/*
 * On enable, locates the scene's UIRight by search and sets its state.
 */
using UnityEngine;

public class UIMousic : MonoBehaviour
{ 
	private void OnEnable()
	{
		Object.FindObjectOfType<UIRight>().state = true;
	}
}
