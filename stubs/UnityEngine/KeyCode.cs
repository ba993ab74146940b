// A stand-in for Unity's KeyCode, not Unity: only the keys the game reads.
namespace UnityEngine {
	public enum KeyCode {
		A = 97
	}
}
