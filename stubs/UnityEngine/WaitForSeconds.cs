// A stand-in for Unity's WaitForSeconds, not Unity: Host resumes the coroutine once this much scaled time has passed.
namespace UnityEngine {
	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
