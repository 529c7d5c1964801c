/*
 * Sets the shared UIRight instance's state flag whenever this object becomes enabled.
 */
using UnityEngine;

public class UIPositionWhenCreateProject : MonoBehaviour
{
	private void OnEnable()
	{
		UIRight.Self.state = true;
	}
}
