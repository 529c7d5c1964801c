// Stand-in for the UnityEngine.Video and UnityEngine.AI namespaces (engine stand-in): src/ only imports them.
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour { }
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { }
}
