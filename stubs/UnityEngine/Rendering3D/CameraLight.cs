// Stand-ins for UnityEngine's Camera and Light (engine stand-in): nothing is drawn; a camera's rays are real projection maths on its transform and the screen.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary> The first enabled camera on an active object tagged "MainCamera". </summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled); }
		}

		public float fieldOfView { get; set; } = 60f;
		public int cullingMask { get; set; } = -1;
		const float nearClipPlane = 0.3f;

		/// <summary> A ray from the near plane through the screen pixel (origin bottom-left), as Unity casts it for a perspective camera. </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = nearClipPlane * (float)Math.Tan(fieldOfView * Math.PI / 360.0), aspect = (float)Screen.width / Screen.height;
			Vector3 v = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, nearClipPlane);
			return new Ray(transform.position + transform.rotation * v, transform.rotation * v);
		}
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public LightShadows shadows { get; set; }
		public float shadowBias { get; set; } = 0.05f;
		public float shadowNormalBias { get; set; } = 0.4f;
		public float shadowNearPlane { get; set; } = 0.2f;
		public Texture cookie { get; set; }
	}
}
