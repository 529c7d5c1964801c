// Stand-in for UnityEngine's Keyframe (engine stand-in): one key of an AnimationCurve.
namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value, float inTangent = 0, float outTangent = 0)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}
}
