// A stand-in for Unity's Debug, not Unity: the log is standard output.
namespace UnityEngine {
	public class Debug {
		public static void Log(object message) => System.Console.WriteLine(message);
	}
}
