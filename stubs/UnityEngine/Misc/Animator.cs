// Stand-in for UnityEngine's Animator and RuntimeAnimatorController (engine stand-in): keeps the state played; nothing animates.
namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		/// <summary> The state last given to Play. </summary>
		public string playedState { get; private set; }
		public void Play(string stateName) { playedState = stateName; }
	}
}
