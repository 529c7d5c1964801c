/*
 * Accumulates frame time and wraps it back to zero after 0.2 seconds, restarting on enable.
 */
using UnityEngine;

public class StringMove : MonoBehaviour
{
	private float time;

	private void OnEnable()
	{
		time = 0f;
	}

	private void Update()
	{
		time += Time.deltaTime;
		if (time > 0.2f)
		{ 
            time = 0f;
		}
	}
}
