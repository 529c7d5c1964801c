// Stand-in for the SimpleInput asset: answers from UnityEngine.Input; an axis Unity's input manager lacks (and no on-screen control registers) reads 0, as in the asset.
using System;
using UnityEngine;

public static class SimpleInput
{
	public static float GetAxis(string axis)
	{
		try
		{
			return Input.GetAxis(axis);
		}
		catch (ArgumentException)
		{
			return 0f;
		}
	}

	public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }

	public static bool GetMouseButton(int button) { return Input.GetMouseButton(button); }
}
