/*
 * Rising comment line: SetData stores text and schedules destruction in 4 seconds, Start shows it,
 * Update drifts it up 0.5 units a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item弹幕 : MonoBehaviour
{
	Text text内容;
	string content;

	private void Start() {
		text内容 = transform.GetComponent<Text>();
		text内容.text = content;
	}
	private void Update() {
		transform.Translate(Vector3.up * Time.deltaTime * 0.5f);
	}

	public void SetData(string content) {
		this.content = content;
		Destroy(gameObject,4);
	}
	
}
