// A stand-in for Unity's player loop, not a Unity API: the host runs frames, presses keys, pauses,
// resumes and quits, and sends the scripts' messages as Unity's player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Host {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<GameObject, double> destroyAt = new Dictionary<GameObject, double>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static double now;
		static int frame;
		static bool paused;

		static Host() {
			// Unity's player logs an exception of a thread-pool thread and goes on.
			ExceptionHandling.SetUnhandledExceptionHandler(e => { Debug.Log(e); return true; });
		}

		/// <summary>A GameObject kept out of play, as Unity keeps prefabs outside the scene.</summary>
		public static GameObject Prefab(string name) => new GameObject(name, false);

		public static void Press(KeyCode key) => pressed.Add(key);

		/// <summary>Runs one frame of the given real seconds; none while paused.</summary>
		public static void Frame(float seconds) {
			if (paused) {
				return;
			}
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			frame++;
			keysDown = pressed;
			pressed = new HashSet<KeyCode>();
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send(b, "OnApplicationPause", false);
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.gameObject.activeInHierarchy) {
					Send(b, "Update");
				}
			}
			foreach (Routine r in routines.ToList()) {
				// Routines end only when their owner is destroyed; Unity also stops them when the
				// owner's object is deactivated.
				if (r.owner.gameObject.destroyed) {
					routines.Remove(r);
				} else if (r.frame < frame && r.resumeAt <= now) {
					Step(r);
				}
			}
			foreach (KeyValuePair<GameObject, double> d in destroyAt.ToList()) {
				if (d.Value <= now) {
					Kill(d.Key);
				}
			}
			keysDown.Clear();
		}

		public static void Pause() {
			paused = true;
			Broadcast("OnApplicationPause", true);
		}

		public static void Resume() {
			paused = false;
			Broadcast("OnApplicationPause", false);
		}

		/// <summary>Ends the run: OnApplicationQuit, then every object is destroyed and the engine starts anew.</summary>
		public static void Quit() {
			Broadcast("OnApplicationQuit");
			foreach (GameObject go in objects.ToList()) {
				Kill(go);
			}
			routines.Clear();
			destroyAt.Clear();
			pressed.Clear();
			Time.timeScale = 1;
			now = 0;
			paused = false;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

		internal static void Destroy(GameObject go, float seconds) => destroyAt[go] = now + seconds;

		internal static void Send(object target, string message, params object[] args) {
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}

		static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void Broadcast(string message, params object[] args) {
			foreach (MonoBehaviour b in Behaviours()) {
				Send(b, message, args);
			}
		}

		static void Step(Routine r) {
			routines.Remove(r);
			try {
				if (!r.body.MoveNext()) {
					return;
				}
			} catch (Exception e) {
				Debug.Log(e);
				return;
			}
			r.frame = frame;
			// Any yield other than WaitForSeconds waits one frame; Unity would also wait for
			// nested coroutines and its other yield instructions.
			r.resumeAt = now + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			routines.Add(r);
		}

		/// <summary>
		/// Only this object is destroyed and sent OnDestroy; Unity also destroys its children,
		/// which here merely stop being active in hierarchy.
		/// </summary>
		static void Kill(GameObject go) {
			destroyAt.Remove(go);
			if (go.destroyed) {
				return;
			}
			go.destroyed = true;
			objects.Remove(go);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>()) {
				Send(b, "OnDestroy");
			}
		}
	}
}
