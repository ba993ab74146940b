/*
 * Plain record of a game name, a download count and a has-record flag, with no logic of its own.
 */
using UnityEngine;

public class Data排行榜 {
	string 游戏名m;
	int 下载量m;
	bool 是否有过记录m;
	public Data排行榜() {
	}
	public Data排行榜(string 游戏名, int 下载量, bool 是否有过记录) {
		this.游戏名 = 游戏名;
		this.下载量 = 下载量;
		this.是否有过记录 = 是否有过记录;
	}
	public string 游戏名 {
		get => 游戏名m;
		set => 游戏名m = value;
	}
	public int 下载量 {
		get => 下载量m;
		set => 下载量m = value;
	}
	public bool 是否有过记录 {
		get => 是否有过记录m;
		set => 是否有过记录m = value;
	}
}
