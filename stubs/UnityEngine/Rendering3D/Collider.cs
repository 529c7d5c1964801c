// Stand-in for UnityEngine's colliders (engine stand-in): no physics is simulated; the values set are kept.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}
}
