// A stand-in for Unity's AudioSource, not Unity: it plays no sound, it only records whether it is playing.
namespace UnityEngine {
	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}
}
