using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The game's scene as Unity would load it, and the typed commands that stand in for a player's taps.
public static class Scene {
	/// <summary>Creates the scene's objects with the real components, each named after the field that holds it.</summary>
	public static void Build(string saveFolder, string ip, int port) {
		Application.persistentDataPath = saveFolder;
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.panel游戏 = Tab<游戏Panel>(gm, "go游戏");
		gm.panel排行榜 = Tab<排行榜Panel>(gm, "go排行");
		个人Panel panel个人 = Tab<个人Panel>(gm, "go个人");
		GameObject prefab = Host.Prefab("item弹幕");
		prefab.AddComponent<Text>();
		gm.panel游戏.item弹幕 = prefab.AddComponent<Item弹幕>();
		foreach (MonoBehaviour owner in new MonoBehaviour[] { gm, gm.panel游戏, gm.panel排行榜, panel个人 }) {
			Wire(owner);
		}
		gm.text买通评委.transform.parent = gm.panel游戏.button买通评委.transform;
		gm.text来波水军.transform.parent = gm.panel游戏.button来波水军.transform;
		gm.text宣传造势.transform.parent = gm.panel游戏.button宣传造势.transform;
		gm.text买通评委.text = "买通评委";
		gm.text来波水军.text = "来波水军";
		gm.text宣传造势.text = "宣传造势";
		panel个人.text所需资金.transform.parent = panel个人.go资金升级.transform;
		panel个人.text所需玉币.transform.parent = panel个人.go资金升级.transform;
		panel个人.button升级确认.transform.parent = panel个人.go资金升级.transform;
		panel个人.go资金升级.SetActive(false);
		gm.go个人.SetActive(false);
		gm.go排行.SetActive(false);
		SocketManager socket = new GameObject("SocketManager").AddComponent<SocketManager>();
		socket.ip = ip;
		socket.port = port;
		// Unity's play on awake.
		gm.audio背景音乐.Play();
	}

	static T Tab<T>(GameManager gm, string name) where T : Component {
		GameObject go = new GameObject(name);
		go.transform.parent = gm.transform;
		typeof(GameManager).GetField(name).SetValue(gm, go);
		return go.AddComponent<T>();
	}

	// Fills each empty inspector field (lower-case name) that holds a GameObject or a component with a
	// new child object named after the field.
	static void Wire(MonoBehaviour owner) {
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type type = field.FieldType;
			if (field.GetValue(owner) != null || !char.IsLower(field.Name[0]) || (type != typeof(GameObject) && !type.IsSubclassOf(typeof(Component)))) {
				continue;
			}
			GameObject go = new GameObject(field.Name);
			go.transform.parent = owner.transform;
			field.SetValue(owner, type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : go.AddComponent(type));
		}
	}

	// The active, interactable T of that name, else null after saying so.
	static T Find<T>(string name) where T : Selectable {
		T found = GameObject.Find(name)?.GetComponent<T>();
		if (found == null || !found.interactable) {
			Console.WriteLine(name + " is hidden, missing or not interactable");
			return null;
		}
		return found;
	}

	/// <summary>Carries out one typed command; false for quit.</summary>
	public static bool Command(string line) {
		string[] words = line.Trim().Split(' ', 3);
		try {
			switch (words[0]) {
				case "click":
					Selectable selectable = Find<Selectable>(words[1]);
					if (selectable is Toggle toggle) {
						toggle.isOn = !toggle.isOn;
					} else if (selectable is Button button) {
						button.onClick.Invoke();
					}
					break;
				case "type":
					InputField input = Find<InputField>(words[1]);
					if (input != null) {
						input.text = words.Length > 2 ? words[2] : "";
					}
					break;
				case "key":
					Host.Press(Enum.Parse<KeyCode>(words[1]));
					break;
				case "show":
					foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) {
						Console.WriteLine(text.name + ": " + text.text);
					}
					foreach (Toggle shown in UnityEngine.Object.FindObjectsOfType<Toggle>(true)) {
						Console.WriteLine(shown.name + ": " + (shown.isOn ? "on" : "off"));
					}
					foreach (AudioSource audio in UnityEngine.Object.FindObjectsOfType<AudioSource>(true)) {
						Console.WriteLine(audio.name + ": " + (audio.isPlaying ? "playing" : "stopped"));
					}
					break;
				case "pause":
					Host.Pause();
					break;
				case "resume":
					Host.Resume();
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("commands: click NAME, type NAME TEXT, key A, show, pause, resume, quit");
					break;
			}
		} catch (Exception e) {
			Console.WriteLine(e.Message);
		}
		return true;
	}
}
