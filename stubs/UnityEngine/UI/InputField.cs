// A stand-in for Unity's UI InputField, not Unity: the host types into text.
namespace UnityEngine.UI {
	public class InputField : Selectable {
		public string text = "";
	}
}
