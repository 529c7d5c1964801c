// Stand-in for the BezierSolution asset: a spline of BezierPoint children evaluated as cubic Bezier segments, and the walker that moves along it at a speed.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace BezierSolution
{
	public enum LookAtMode { None, Forward, SplineExtraData }

	public class BezierPoint : MonoBehaviour
	{
		public Vector3 precedingControlPointLocalPosition = Vector3.left;
		public Vector3 followingControlPointLocalPosition = Vector3.right;
		public Quaternion extraData = Quaternion.identity;

		public Vector3 position { get { return transform.position; } }
		public Vector3 precedingControlPointPosition { get { return transform.TransformPoint(precedingControlPointLocalPosition); } }
		public Vector3 followingControlPointPosition { get { return transform.TransformPoint(followingControlPointLocalPosition); } }
	}

	public class BezierSpline : MonoBehaviour
	{
		public bool loop;

		BezierPoint[] Points { get { return GetComponentsInChildren<BezierPoint>(); } }
		public int Count { get { return Points.Length; } }
		public BezierPoint this[int index] { get { return Points[index]; } }

		int Segments(BezierPoint[] p) { return p.Length < 2 ? 0 : loop ? p.Length : p.Length - 1; }

		/// <summary> The segment holding normalizedT, its two end points and the local t in it. </summary>
		bool Locate(float normalizedT, out BezierPoint a, out BezierPoint b, out float t)
		{
			BezierPoint[] p = Points;
			int n = Segments(p);
			a = b = null;
			t = 0f;
			if (n == 0) return false;
			normalizedT = loop ? normalizedT - MathF.Floor(normalizedT) : Mathf.Clamp01(normalizedT);
			int i = Math.Min((int)(normalizedT * n), n - 1);
			t = normalizedT * n - i;
			a = p[i];
			b = p[(i + 1) % p.Length];
			return true;
		}

		public Vector3 GetPoint(float normalizedT)
		{
			if (!Locate(normalizedT, out BezierPoint a, out BezierPoint b, out float t)) return Count == 1 ? this[0].position : transform.position;
			float u = 1f - t;
			return u * u * u * a.position + 3f * u * u * t * a.followingControlPointPosition + 3f * u * t * t * b.precedingControlPointPosition + t * t * t * b.position;
		}

		/// <summary> Derivative of the segment's curve by its local t. </summary>
		public Vector3 GetTangent(float normalizedT)
		{
			if (!Locate(normalizedT, out BezierPoint a, out BezierPoint b, out float t)) return Vector3.zero;
			float u = 1f - t;
			return 3f * u * u * (a.followingControlPointPosition - a.position) + 6f * u * t * (b.precedingControlPointPosition - a.followingControlPointPosition) + 3f * t * t * (b.position - b.precedingControlPointPosition);
		}

		public Quaternion GetExtraData(float normalizedT)
		{
			if (!Locate(normalizedT, out BezierPoint a, out BezierPoint b, out float t)) return Count == 1 ? this[0].extraData : Quaternion.identity;
			return Lerp(a.extraData, b.extraData, t);
		}

		/// <summary> Advances normalizedT by deltaMovement world units along the curve and returns the point reached. </summary>
		public Vector3 MoveAlongSpline(ref float normalizedT, float deltaMovement, int accuracy = 3)
		{
			int n = Segments(Points);
			if (n == 0) normalizedT = 1f;
			for (int i = 0; i < accuracy && n > 0; i++)
			{
				Vector3 d = GetTangent(normalizedT);
				float speed = MathF.Sqrt(Vector3.Dot(d, d)) * n;
				if (speed > 1e-6f) normalizedT += deltaMovement / accuracy / speed;
			}
			return GetPoint(normalizedT);
		}

		/// <summary> Unity's Quaternion.Lerp: the shorter way, normalized. </summary>
		internal static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
			Quaternion q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
			float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}

	public class BezierWalkerWithSpeed : MonoBehaviour
	{
		public BezierSpline spline;
		public float speed = 5f;
		public LookAtMode lookAt = LookAtMode.Forward;
		public float rotationLerpModifier = 10f;
		public UnityEvent onUpdate = new UnityEvent();
		public UnityEvent onPathCompleted = new UnityEvent();
		bool completed;

		public float NormalizedT { get; set; }

		void Update()
		{
			if (spline == null || completed) return;
			onUpdate.Invoke();
			float t = NormalizedT;
			transform.position = spline.MoveAlongSpline(ref t, speed * Time.deltaTime);
			NormalizedT = Mathf.Min(t, 1f);
			// In this stub only SplineExtraData turns the walker, so Forward leaves the rotation
			// untouched, unlike the asset's walker, which turns the object toward the spline's
			// tangent.
			if (lookAt == LookAtMode.SplineExtraData) transform.rotation = BezierSpline.Lerp(transform.rotation, spline.GetExtraData(NormalizedT), rotationLerpModifier * Time.deltaTime);
			if (NormalizedT >= 1f)
			{
				completed = true;
				onPathCompleted.Invoke();
			}
		}
	}
}
