// A stand-in for Unity's UI Text, not Unity: it draws nothing.
namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
	}
}
