// A stand-in for Unity's UI Toggle, not Unity.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Toggle : Selectable {
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		bool on;

		/// <summary>Fires onValueChanged only when the value changes.</summary>
		public bool isOn {
			get => on;
			set {
				if (on != value) {
					on = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}
}
