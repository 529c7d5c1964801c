// Stand-in for the SimpleInput asset: answers from UnityEngine.Input.
using UnityEngine;

public static class SimpleInput
{
	public static float GetAxis(string axis) { return Input.GetAxis(axis); }

	public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }

	public static bool GetMouseButton(int button) { return Input.GetMouseButton(button); }
}
