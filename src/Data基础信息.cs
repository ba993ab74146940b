/*
 * Plain record of game name, funds, 玉币 and clock hour and day; GameManager saves and reloads it as
 * JSON and reads only element 0.
 */
using UnityEngine;

//游戏名，总资金，玉币
public class Data基础信息 {
	string 游戏名m;
	int 总资金m;
	int 玉币m;
	int hour;
	int day;
	public Data基础信息() {
	}
	public Data基础信息(string 游戏名, int 总资金, int 玉币,int hour,int day) {
		this.游戏名 = 游戏名;
		this.总资金 = 总资金;
		this.玉币 = 玉币;
		Hour = hour;
		Day = day;
	}
	public string 游戏名 {
		get => 游戏名m;
		set => 游戏名m = value;
	}
	public int 总资金 {
		get => 总资金m;
		set => 总资金m = value;
	}
	public int 玉币 {
		get => 玉币m;
		set => 玉币m = value;
	}
	public int Hour {
		get { return hour; }
		set { hour = value; }
	}

	public int Day {
		get { return day; }
		set { day = value; }
	}
}
