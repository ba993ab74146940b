/*
 * Runs the game tab. Its buttons feed GameManager, and the 实时数据 coroutine, once a second, turns
 * the six levels in list个人 and any running boosts into ratings, views, downloads and ad revenue.
 * Each tick adds to the totals in list游戏[0], pays the revenue into 总资金, refreshes the texts,
 * spawns one comment item and checks the trophies. Everything is reached through
 * GameManager.instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 游戏Panel : MonoBehaviour
{
	public Text text游戏评分;
	public Text text玩家评分;
	public Text text浏览量;
	public Text text下载量;
	public Text text广告收入;

	public Button button买通评委;
	public Button button来波水军;
	public Button button宣传造势;

	public Item弹幕 item弹幕;
	public Transform parent弹幕;

	public Text text奖杯;
	public InputField input游戏名;
	public Button button取名;

	private void Start() {
		button买通评委.onClick.AddListener(() => { OnButton小功能("买通评委", button买通评委); });
		button来波水军.onClick.AddListener(() => { OnButton小功能("来波水军", button来波水军); });
		button宣传造势.onClick.AddListener(() => { OnButton小功能("宣传造势", button宣传造势); });
		button取名.onClick.AddListener(OnButton取名);
		刷新奖杯();
	}

	private void OnButton小功能(string type, Button button) {
		GameManager.instance.小功能开通(type);
		// GameManager makes the button interactable again when the 180 second cooldown ends.
		button.interactable = false;
		GameManager.instance.audio按键音.Play();
	}

	private void OnButton取名() {
		// An empty field leaves the name as it is; any other text goes both to the saved info and
		// to the header text.
		if (input游戏名.text == "") {
			return;
		}
		GameManager.instance.list基础信息[0].游戏名 = input游戏名.text;
		GameManager.instance.text游戏名.text = input游戏名.text;
	}

	public IEnumerator 实时数据() {
		while (true) {
			GameManager gm = GameManager.instance;
			List<Data个人> list个人 = gm.list个人;
			int 广告 = list个人[5].级别;
			Data游戏 g = gm.list游戏[0];
			// With levels 2,3,4,5,6,7 and no boosts: 游戏评分 (2+3+4)=9, 玩家评分 (3+4+5)=12, views
			// (6+9)×10=150, downloads 150×12/19=94 by integer division, revenue 94×7=658.
			g.游戏评分 = (list个人[0].级别 + list个人[1].级别 + list个人[2].级别) * 加成(gm.是否买通评委, gm.买通评委加成时间);
			g.玩家评分 = (list个人[1].级别 + list个人[2].级别 + list个人[3].级别) * 加成(gm.是否来波水军, gm.来波水军加成时间);
			int 浏览量 = (list个人[4].级别 + g.游戏评分) * 10 * 加成(gm.是否宣传造势, gm.宣传造势加成时间);
			g.浏览量 += 浏览量;
			// The ad level 广告 shrinks the share of views that become downloads but multiplies what
			// each download earns.
			int 下载量 = 浏览量 * g.玩家评分 / (g.玩家评分 + 广告);
			g.下载量 += 下载量;
			int 广告收入 = 下载量 * 广告;
			g.广告收入 += 广告收入;
			gm.list基础信息[0].总资金 += 广告收入;
			gm.text资金.text = gm.list基础信息[0].总资金 + "";
			text游戏评分.text = g.游戏评分 + "";
			text玩家评分.text = g.玩家评分 + "";
			text浏览量.text = g.浏览量 + "";
			text下载量.text = g.下载量 + "";
			text广告收入.text = g.广告收入 + "";

			// A good comment is picked with chance 玩家评分/(玩家评分+广告), 12 in 19 above, since Range
			// excludes its upper bound.
			List<string> list弹幕 = Random.Range(0, g.玩家评分 + 广告) < g.玩家评分 ? gm.list弹幕_好评 : gm.list弹幕_差评;
			Instantiate(item弹幕, parent弹幕).SetData(list弹幕[Random.Range(0, list弹幕.Count)]);

			奖杯检测(new int[] { g.游戏评分, g.玩家评分, list个人[0].级别, list个人[1].级别, list个人[2].级别, list个人[3].级别, g.浏览量, g.广告收入, g.下载量 });
			yield return new WaitForSeconds(1);
		}
	}

	// A boost doubles its value while it is bought and its 加成时间 is still positive.
	private int 加成(bool 是否开通, float 加成时间) {
		return 是否开通 && 加成时间 > 0 ? 2 : 1;
	}

	// The values come in list奖杯's order: 最佳游戏, 最佳独立, 最具创新, 神级流畅, 影视级别, 坚不可摧, 最受欢迎, 日进斗金, 多谢支持.
	private void 奖杯检测(int[] 数值) {
		int[] 门槛 = { 100, 100, 50, 50, 50, 50, 100000, 100000, 100000 };
		for (int i = 0; i < 门槛.Length; i++) {
			Data奖杯 奖杯 = GameManager.instance.list奖杯[i];
			// Each trophy is set only once, so its day stays and its sound does not replay on
			// later ticks.
			if (!奖杯.是否达成 && 数值[i] >= 门槛[i]) {
				奖杯.是否达成 = true;
				奖杯.时间 = GameManager.instance.day;
				GameManager.instance.audio奖杯音.Play();
				刷新奖杯();
			}
		}
	}

	private void 刷新奖杯() {
		string 已达成 = "";
		foreach (Data奖杯 奖杯 in GameManager.instance.list奖杯) {
			if (奖杯.是否达成) {
				已达成 += 奖杯.奖杯 + " 第" + 奖杯.时间 + "天\n";
			}
		}
		text奖杯.text = 已达成;
	}
}
