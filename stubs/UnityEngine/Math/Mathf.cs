// Stand-in for UnityEngine's Mathf (engine stand-in): only the members src/ and the stand-in's maths call.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;

		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0, 1);

		// Halves round to the even integer, as Unity's Math.Round does.
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}
}
