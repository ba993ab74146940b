// A stand-in for Unity's UI Selectable, not Unity.
namespace UnityEngine.UI {
	public class Selectable : MonoBehaviour {
		public bool interactable = true;
	}
}
