// A stand-in for Unity's Transform, not Unity: a position and a parent, with no rotation or scale.
namespace UnityEngine {
	public class Transform : Component {
		public Transform parent;
		public Vector3 position;

		public void Translate(Vector3 translation) => position = position + translation;
	}
}
