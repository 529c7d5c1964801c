/*
 * Publishes itself as Self in Awake, then switches item_1 on in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPriceTag : MonoBehaviour
{
	public static UIPriceTag Self;

	public GameObject item_1;

	public static int lastObjectCount;

	private void Awake()
	{
		Self = this;
	}

	private void Start()
	{
		item_1.SetActive(true);
	}
}
