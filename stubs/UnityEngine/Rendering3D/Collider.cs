// Stand-in for UnityEngine's colliders, Physics, LayerMask and primitives (engine stand-in): no physics is simulated; the values set are kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public class MeshCollider : Collider
	{
		public bool convex { get; set; }
		public bool inflateMesh { get; set; }
	}

	public static class Physics
	{
		/// <summary> Nothing is simulated here, so no ray hits anything. </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray, out hitInfo, maxDistance); }
	}

	public struct LayerMask
	{
		/// <summary> Unity's builtin layers, then the project's own layer at a fixed number from 8. </summary>
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "Selecting", 8 }
		};
		public static int NameToLayer(string layerName) { return layerName != null && layers.TryGetValue(layerName, out int l) ? l : -1; }
	}

	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

	public sealed partial class GameObject
	{
		/// <summary> A named object with the type's mesh, a renderer with the default material and the type's collider, as Unity makes one. </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>().mesh = new Mesh { name = type.ToString() };
			go.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
			else if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder) go.AddComponent<CapsuleCollider>();
			else go.AddComponent<MeshCollider>();
			return go;
		}
	}
}
