/*
 * Destroys its own GameObject on the first frame Update runs.
 */
using UnityEngine;

public class UIFollowObj2 : MonoBehaviour
{
	void Update()
	{
		Destroy(gameObject);
	}
}
