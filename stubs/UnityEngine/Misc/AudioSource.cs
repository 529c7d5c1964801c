// Stand-in for UnityEngine's AudioSource (engine stand-in): keeps the playing state; no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}
}
