// Stand-in for the Rucrede tween library (third-party): tweens a rotation over frames, linearly, and reports each step.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rucrede
{
	public class Tween
	{
		public static readonly List<Tween> Tweens = new List<Tween>();
		static Runner runner;

		public object Value { get; private set; }
		Quaternion from, target;
		float duration, elapsed;
		bool stopped;
		Action<Tween> onUpdate, onComplete;

		public static Tween to(object from, object to, float duration, LeanTweenType leanType, Action<Tween> onUpdate, Action<Tween> onComplete)
		{
			if (!runner)
			{
				GameObject go = new GameObject("Rucrede.Tween");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			Tween t = new Tween { from = (Quaternion)from, target = (Quaternion)to, duration = duration, onUpdate = onUpdate, onComplete = onComplete, Value = from };
			Tweens.Add(t);
			return t;
		}

		public void Stop()
		{
			stopped = true;
		}

		void Step(float dt)
		{
			elapsed += dt;
			float k = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
			// Normalised lerp along the shorter arc.
			float s = from.x * target.x + from.y * target.y + from.z * target.z + from.w * target.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(from.x + (s * target.x - from.x) * k, from.y + (s * target.y - from.y) * k, from.z + (s * target.z - from.z) * k, from.w + (s * target.w - from.w) * k);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			Value = new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
			onUpdate?.Invoke(this);
			if (k >= 1)
			{
				stopped = true;
				onComplete?.Invoke(this);
			}
		}

		class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach (Tween t in Tweens.ToArray())
				{
					if (!t.stopped)
					{
						t.Step(Time.deltaTime);
					}
				}
				Tweens.RemoveAll(t => t.stopped);
			}
		}
	}
}
