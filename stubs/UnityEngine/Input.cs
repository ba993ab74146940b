// A stand-in for Unity's Input, not Unity: a key is down during the one frame after Host.Press.
namespace UnityEngine {
	public class Input {
		public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
	}
}
