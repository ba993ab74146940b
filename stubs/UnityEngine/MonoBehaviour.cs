// A stand-in for Unity's MonoBehaviour, not Unity: Host sends its messages.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
	}
}
