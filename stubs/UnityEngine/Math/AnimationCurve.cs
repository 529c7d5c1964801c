// Stand-in for UnityEngine's AnimationCurve (engine stand-in): keys and Evaluate, as src/ calls it.
namespace UnityEngine
{
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		// Clamped outside the keys; between two keys a cubic Hermite from the left key's out-tangent
		// to the right key's in-tangent, or a step when either tangent is infinite.
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0)
			{
				return 0;
			}
			if (time <= keys[0].time)
			{
				return keys[0].value;
			}
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe k0 = keys[i - 1], k1 = keys[i];
				if (time < k1.time)
				{
					if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
					{
						return k0.value;
					}
					float dt = k1.time - k0.time, s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
					return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * dt * k0.outTangent + (3 * s2 - 2 * s3) * k1.value + (s3 - s2) * dt * k1.inTangent;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
