// A stand-in for Unity's GameObject, not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		readonly bool inScene;

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			transform = new Transform { gameObject = this };
			if (inScene) {
				Host.objects.Add(this);
			}
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// This only sets the flag; Unity also sends OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			if (inScene) {
				// Awake is sent even to an inactive object; Unity waits until it is active.
				Host.Send(c, "Awake");
			}
			return c;
		}
	}
}
