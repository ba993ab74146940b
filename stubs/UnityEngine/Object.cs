// A stand-in for Unity's Object, not Unity.
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		/// <summary>Takes a GameObject out of play after the given scaled seconds, at the end of a frame, and sends OnDestroy.</summary>
		public static void Destroy(Object obj, float t = 0) => Host.Destroy((GameObject)obj, t);

		/// <summary>Copies the GameObject of original with its components, under parent, and runs their Awake.</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			Component component = original as Component;
			GameObject source = component == null ? original as GameObject : component.gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.parent = parent;
			foreach (Component c in source.components) {
				copy.Attach(c.Copy());
			}
			return component == null ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf(component)];
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) {
			return Host.objects.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}
}
