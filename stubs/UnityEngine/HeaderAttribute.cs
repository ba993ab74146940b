// A stand-in for Unity's HeaderAttribute, not Unity: the inspector's heading, shown nowhere here.
namespace UnityEngine {
	public class HeaderAttribute : System.Attribute {
		public HeaderAttribute(string header) {
		}
	}
}
