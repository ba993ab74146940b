// A stand-in for Unity's UI Button, not Unity: the host presses it by invoking onClick.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Button : Selectable {
		public UnityEvent onClick = new UnityEvent();
	}
}
