/*
 * Plain record of five int game statistics; GameManager keeps one in list游戏, starting at 1, 1, 0,
 * 0, 0 when no save loads.
 */
using UnityEngine;

//游戏评分，玩家评分，浏览量，下载量，广告收入
public class Data游戏 {

	int 游戏评分m;
	int 玩家评分m;
	int 浏览量m;
	int 下载量m;
	int 广告收入m;
	public Data游戏() {
	}
	public Data游戏(int 游戏评分, int 玩家评分, int 浏览量, int 下载量, int 广告收入) {
		this.游戏评分 = 游戏评分;
		this.玩家评分 = 玩家评分;
		this.浏览量 = 浏览量;
		this.下载量 = 下载量;
		this.广告收入 = 广告收入;
	}
	public int 游戏评分 {
		get => 游戏评分m;
		set => 游戏评分m = value;
	}
	public int 玩家评分 {
		get => 玩家评分m;
		set => 玩家评分m = value;
	}
	public int 浏览量 {
		get => 浏览量m;
		set => 浏览量m = value;
	}
	public int 下载量 {
		get => 下载量m;
		set => 下载量m = value;
	}
	public int 广告收入 {
		get => 广告收入m;
		set => 广告收入m = value;
	}
}
