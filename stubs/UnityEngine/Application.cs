// A stand-in for Unity's Application, not Unity: the start sets the save folder.
namespace UnityEngine {
	public class Application {
		public static string persistentDataPath { get; set; }
	}
}
