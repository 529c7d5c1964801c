/*
 * Publishes this instance as UIManager.Self in Awake and resets GameRecordData.Self.ifReturnMenu
 * to false.
 */
#pragma warning disable 0628,0114,0108
using UnityEngine;
using XLua;

public class UIManager : MonoBehaviour {
	public static UIManager Self;
	public GameObject SkyLights;
	public void Awake()
	{
		Self = this;
		GameRecordData.Self.ifReturnMenu = false;
	}
}
