/*
 * Plain record of a trophy name, an int 时间 and an achieved flag, saved and reloaded by
 * GameManager.
 */
using UnityEngine;

//奖杯
public class Data奖杯 {
	string 奖杯m;
	int 时间m;
	bool 是否达成m;
	public Data奖杯() {
	}
	public Data奖杯(string 奖杯, int 时间, bool 是否达成) {
		this.奖杯 = 奖杯;
		this.时间 = 时间;
		this.是否达成 = 是否达成;
	}
	public string 奖杯 {
		get => 奖杯m;
		set => 奖杯m = value;
	}
	public int 时间 {
		get => 时间m;
		set => 时间m = value;
	}
	public bool 是否达成 {
		get => 是否达成m;
		set => 是否达成m = value;
	}
}
