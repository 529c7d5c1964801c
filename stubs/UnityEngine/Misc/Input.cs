// Stand-in for UnityEngine's Input, KeyCode, Touch, TouchPhase and Cursor (engine stand-in): the start program presses keys, moves the mouse and touches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Tab = 9, Return = 13, A = 97, D = 100, S = 115, W = 119, KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F1 = 282, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, (int from, int to)> held = new Dictionary<KeyCode, (int, int)>();
		static Touch[] touchList = new Touch[0];
		static int touchFrame = -1, mouseFrame = -1;
		static Vector3 mouse, mouseDelta;

		/// <summary> The key (or KeyCode.Mouse0.. for a mouse button) goes down at the next frame and is held for the given frames. </summary>
		public static void PressKey(KeyCode key, int frames = 1) { held[key] = (Time.frameCount + 1, Time.frameCount + 1 + frames); }
		/// <summary> These touches are current during the next frame only. </summary>
		public static void SetTouches(params Touch[] touches) { touchList = touches; touchFrame = Time.frameCount + 1; }

		/// <summary> A fresh player: nothing held, touched or moved (the frame counts these wait for start again). </summary>
		internal static void Reset() { held.Clear(); touchList = new Touch[0]; touchFrame = mouseFrame = -1; mouse = mouseDelta = Vector3.zero; }

		public static bool GetKey(KeyCode key) { return held.TryGetValue(key, out var h) && Time.frameCount >= h.from && Time.frameCount < h.to; }
		public static bool GetKeyDown(KeyCode key) { return held.TryGetValue(key, out var h) && Time.frameCount == h.from; }
		public static bool GetKeyUp(KeyCode key) { return held.TryGetValue(key, out var h) && Time.frameCount == h.to; }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary> Set by the start program; the move shows in GetAxis("Mouse X"/"Mouse Y") during the next frame. </summary>
		public static Vector3 mousePosition
		{
			get { return mouse; }
			set
			{
				if (mouseFrame != Time.frameCount + 1) mouseDelta = Vector3.zero;
				mouseDelta += value - mouse;
				mouse = value;
				mouseFrame = Time.frameCount + 1;
			}
		}

		public static int touchCount { get { return Time.frameCount == touchFrame ? touchList.Length : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return touchList[index];
		}

		/// <summary> Unity's default axes, unsmoothed: arrow/WASD keys and the mouse move (sensitivity 0.1). </summary>
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return Keys(KeyCode.D, KeyCode.RightArrow) - Keys(KeyCode.A, KeyCode.LeftArrow);
				case "Vertical": return Keys(KeyCode.W, KeyCode.UpArrow) - Keys(KeyCode.S, KeyCode.DownArrow);
				case "Mouse X": return Time.frameCount == mouseFrame ? mouseDelta.x * 0.1f : 0f;
				case "Mouse Y": return Time.frameCount == mouseFrame ? mouseDelta.y * 0.1f : 0f;
			}
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}
		static float Keys(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }
	}
}
