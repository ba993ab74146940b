using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 排行榜Panel : MonoBehaviour
{
	public Text text排行榜;

	// Shows the server's last reply, a JSON array of Data排行榜, one line per entry that has a record.
	public void 刷新数据() {
		if (SocketManager.单例.所有玩家数据 == null) {
			return;
		}
		List<Data排行榜> list = LitJson.JsonMapper.ToObject<List<Data排行榜>>(SocketManager.单例.所有玩家数据);
		string 排行 = "";
		int 名次 = 0;
		foreach (Data排行榜 data in list) {
			if (data.是否有过记录) {
				名次++;
				排行 += 名次 + " " + data.游戏名 + " " + data.下载量 + "\n";
			}
		}
		text排行榜.text = 排行;
	}
}
