/*
 * Publishes the most recently started instance as Self, with an ifLock flag.
 */
using UnityEngine;

public class Lock : MonoBehaviour
{
	public static Lock Self;

	public bool ifLock;

	private void Start()
	{
		Self = this;
	}
}
