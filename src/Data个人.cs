/*
 * Plain record of one ability name and its level, with settable properties for JSON loading.
 */
using UnityEngine;

//策划能力，编程能力，美术能力，网络能力，宣传能力，广告能力
public class Data个人 {
	string 能力m;
	int 级别m;
	public Data个人() {
	}
	public Data个人(string 能力, int 级别) {
		this.能力 = 能力;
		this.级别 = 级别;
	}
	public string 能力 {
		get => 能力m;
		set => 能力m = value;
	}
	public int 级别 {
		get => 级别m;
		set => 级别m = value;
	}
}
