// A stand-in for Unity's Time, not Unity.
namespace UnityEngine {
	public class Time {
		/// <summary>The frame's real seconds × timeScale, set by Host.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}
}
