// Stand-in for UnityEngine's RaycastHit (engine stand-in): the hit point and collider that src/ reads; a miss leaves it default.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}
}
