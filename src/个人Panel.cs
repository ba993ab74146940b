/*
 * Ability upgrade panel. Six toggles select an index 0 to 5 into GameManager.list个人 and the
 * matching level label, kept in 当前索引 and 当前Text. The funding button computes the cost and opens
 * the cost box, and the confirm button raises the level, deducts funds and 玉币, refreshes the
 * labels and recomputes the cost for the next level. Start reads GameManager.instance, so
 * GameManager's Awake loading must have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class 个人Panel : MonoBehaviour
{
	public Toggle toggle策划能力;
	public Toggle toggle编程能力;
	public Toggle toggle美术能力;
	public Toggle toggle网络能力;
	public Toggle toggle宣传能力;
	public Toggle toggle广告能力;

	public Text text当前能力;
	public Text text策划能力;
	public Text text编程能力;
	public Text text美术能力;
	public Text text网络能力;
	public Text text宣传能力;
	public Text text广告能力;

	public GameObject go资金升级;
	public Text text所需资金;
	public Text text所需玉币;
	public Button button资金升级;
	public Button button升级确认;

	public Text 当前Text;
	public int 当前索引;
	int 升级所需资金;
	int 升级所需玉币;

	#region 策划
	private void Start() {
		toggle策划能力.onValueChanged.AddListener((boo) => { OnToggle能力(boo, 0, text策划能力); });
		toggle编程能力.onValueChanged.AddListener((boo) => { OnToggle能力(boo,1, text编程能力); });
		toggle美术能力.onValueChanged.AddListener((boo) => { OnToggle能力(boo, 2, text美术能力); });
		toggle网络能力.onValueChanged.AddListener((boo) => { OnToggle能力(boo, 3, text网络能力); });
		toggle宣传能力.onValueChanged.AddListener((boo) => { OnToggle能力(boo, 4, text宣传能力); });
		toggle广告能力.onValueChanged.AddListener((boo) => { OnToggle能力(boo, 5, text广告能力); });

		button资金升级.onClick.AddListener(OnButton资金升级);
		button升级确认.onClick.AddListener(OnButton升级确认);
		// Turning the toggle off and then on forces a true callback even if it was already on, so
		// 当前索引 and 当前Text are set before any upgrade.
		toggle策划能力.isOn = false;
		toggle策划能力.isOn = true;
		初始化数据();

	}
	private void 初始化数据() {
		text策划能力.text = GameManager.instance.list个人[0].级别 + "";
		text编程能力.text = GameManager.instance.list个人[1].级别 + "";
		text美术能力.text = GameManager.instance.list个人[2].级别 + "";
		text网络能力.text = GameManager.instance.list个人[3].级别 + "";
		text宣传能力.text = GameManager.instance.list个人[4].级别 + "";
		text广告能力.text = GameManager.instance.list个人[5].级别 + "";
	}
	private void OnToggle能力(bool boo, int index, Text text) {
		if (boo) {
			当前索引 = index;
			当前Text = text;
			text当前能力.text = GameManager.instance.list个人[index].能力;
		}
	}
	private void OnButton资金升级() {
		升级资金检测();
		go资金升级.SetActive(true);
		GameManager.instance.audio按键音.Play();
	}
	/// <summary>
	/// There is no affordability check here; it relies on 升级资金检测 showing this button only when the
	/// upgrade is affordable, then re-checks for the next level.
	/// </summary>
	private void OnButton升级确认() {
		GameManager.instance.list个人[当前索引].级别++;
		GameManager.instance.list基础信息[0].总资金 -= 升级所需资金;
		GameManager.instance.list基础信息[0].玉币 -= 升级所需玉币;
		当前Text.text = GameManager.instance.list个人[当前索引].级别 + "";
		GameManager.instance.text资金.text = GameManager.instance.list基础信息[0].总资金 + "";
		GameManager.instance.text玉币.text = GameManager.instance.list基础信息[0].玉币 + "";
		升级资金检测();
	}
	/// <summary>
	/// Cost is level × 100 with no 玉币 below level 60, and level × 200 plus one 玉币 from 60 on; e.g.
	/// level 5 costs 500, level 60 costs 12000 and 1. Confirm shows only if both are covered and
	/// the level is under 100, so the level stops at 100.
	/// </summary>
	private void 升级资金检测() {

		升级所需资金 = GameManager.instance.list个人[当前索引].级别 * 100;
		if (GameManager.instance.list个人[当前索引].级别 < 60) {
			升级所需玉币 = 0;
		} else {
			升级所需玉币 = 1;
			升级所需资金 = GameManager.instance.list个人[当前索引].级别 * 200;
		}
		if (GameManager.instance.list基础信息[0].总资金 >= 升级所需资金 &&
			GameManager.instance.list基础信息[0].玉币 >= 升级所需玉币 && GameManager.instance.list个人[当前索引].级别 < 100) {
			button升级确认.gameObject.SetActive(true);
		} else {
			button升级确认.gameObject.SetActive(false);
		}
		text所需资金.text = "所需资金:" + 升级所需资金;
		text所需玉币.text = "所需玉币:" + 升级所需玉币;
	}
    #endregion
}
