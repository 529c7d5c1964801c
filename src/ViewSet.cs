/*
 * On each enable, waits one second of scaled time, then enables every BoxCollider on this object
 * and below it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewSet : MonoBehaviour
{
	private void OnEnable()
	{
		StartCoroutine(EnableCollidersLater());
	}

	private IEnumerator EnableCollidersLater()
	{
		yield return new WaitForSeconds(1f);
		// By default this skips colliders on inactive GameObjects.
		BoxCollider[] componentsInChildren = transform.GetComponentsInChildren<BoxCollider>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].enabled = true;
		}
	}
}
