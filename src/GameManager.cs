/*
 * Central singleton for the game. Awake loads four encrypted JSON saves from persistentDataPath
 * into the lists, or fills defaults, and builds the two comment pools. Start wires the tab buttons
 * and the music toggle, copies list基础信息[0] into the header labels and the clock fields, and starts
 * the clock and the panel's data coroutine. Update counts down the three timed boosts, and every
 * list is encrypted and written back on pause and on destroy. Loading must happen in Awake because
 * Start here and other panels' Start methods index these lists at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Set by the first GameManager to wake; other scripts reach the lists and shared audio through
	/// it.
	/// </summary>
	public static GameManager instance;

	/// <summary>
	/// Code here reads and writes only element 0, so the list must hold at least one entry before
	/// Init界面 runs.
	/// </summary>
	public List<Data基础信息> list基础信息 = new List<Data基础信息>();
	public List<Data个人> list个人 = new List<Data个人>();
	public List<Data游戏> list游戏 = new List<Data游戏>();
	public List<Data奖杯> list奖杯 = new List<Data奖杯>();

	public List<string> list弹幕_好评= new List<string>();
	public List<string> list弹幕_差评 = new List<string>();

	public 游戏Panel panel游戏;
	public 排行榜Panel panel排行榜;
	

	[Header("基础信息")]
	public Text text游戏名;
	public Text text资金;
	public Text text玉币;

	public Text textHour;
	public Text textDay;
	/// <summary>
	/// Private working copy of the clock hour; 时间 advances hour and day and copies them back into
	/// list基础信息[0] so saves keep them.
	/// </summary>
	int hour;
	public int day;

	public GameObject go游戏;
	public GameObject go个人;
	public GameObject go排行;

	public Button button游戏;
	public Button button个人;
	public Button button排行;

	[Header("小功能")]
	public Text text买通评委;
	public Text text来波水军;
	public Text text宣传造势;
	/// <summary>
	/// Seconds left before the boost can be used again; it only counts while 是否买通评委 is set and is
	/// reset to 180 when it reaches zero.
	/// </summary>
	float 买通评委冷却 = 180;
	/// <summary>
	/// Counts down alongside the cooldown but is reset to 60 only when the 180 s cooldown ends, so
	/// during one use it runs from 60 to about -120.
	/// </summary>
	public float 买通评委加成时间 = 60;
	float 来波水军冷却 = 180;
	public float 来波水军加成时间 = 60;
	float 宣传造势冷却 = 180;
	public float 宣传造势加成时间 = 60;
	public bool 是否买通评委;
	public bool 是否来波水军;
	public bool 是否宣传造势;

	[Header("音乐")]
	public Toggle toggle音乐;
	public AudioSource audio背景音乐, audio按键音, audio奖杯音;

	/// <summary>
	/// Every Awake in a loaded scene runs before any Start, so the lists are filled before
	/// 个人Panel.Start and this Start index them.
	/// </summary>
	private void Awake() {
		if (instance == null) {
			instance = this;
		} else {
			Destroy(gameObject);
		}
		基础数据读取();
		个人数据读取();
		游戏数据读取();
		奖杯数据读取();
		Init评论内容();
	}

	private void Start() {
		button游戏.onClick.AddListener(()=> { OnButton切换("游戏"); });
		button个人.onClick.AddListener(()=> { OnButton切换("个人"); });
		button排行.onClick.AddListener(()=> { OnButton切换("排行"); });
		toggle音乐.onValueChanged.AddListener(OnToggle音乐);
		Init界面();

		// Ticks once per scaled second, so it speeds up with Time.timeScale.
		StartCoroutine(时间());
		// Runs on this MonoBehaviour, so it stops if this object is disabled or destroyed.
		StartCoroutine(panel游戏.实时数据());
	}

	private void Update() {
		// Raises time scale to 10, making WaitForSeconds and every deltaTime countdown run ten
		// times faster; nothing here sets it back.
		if (Input.GetKeyDown(KeyCode.A)) {
			Time.timeScale = 10;
		}
		小功能时间计时();
	}

	//游戏切换到后台时数据存储
	private void OnApplicationPause(bool pause) {
		// Saves only when the app goes to the background; resume (pause false) needs no action
		// because the lists are still in memory.
		if (pause) {
			基础数据存储();
			个人数据存储();
			游戏数据存储();
			奖杯数据存储();
		}
	}
	//游戏退出时数据存储
	private void OnDestroy() {
		基础数据存储();
		个人数据存储();
		游戏数据存储();
		奖杯数据存储();
	}

	/// <summary>
	/// The type strings must match the listener strings exactly; an unknown type changes no panel
	/// but still plays the click.
	/// </summary>
	private void OnButton切换(string type) {
		if (type=="游戏") {
			go游戏.SetActive(true);
			go个人.SetActive(false);
			go排行.SetActive(false);
		}
		if (type == "个人") {
			go游戏.SetActive(false);
			go个人.SetActive(true);
			go排行.SetActive(false);
		}
		if (type == "排行") {
			go游戏.SetActive(false);
			go个人.SetActive(false);
			go排行.SetActive(true);
			panel排行榜.刷新数据();
			string 游戏名 = list基础信息[0].游戏名;
			int 下载量 = list游戏[0].下载量;
			// Sends "name|downloads", e.g. "待取名|0" for a fresh save; SocketManager drops it
			// without error when not connected.
			SocketManager.单例.向服务器发送消息(游戏名 + "|" + 下载量);
		}
		audio按键音.Play();
	}

	/// <summary>
	/// A checked toggle means muted: true stops the music and false restarts it from the start.
	/// </summary>
	private void OnToggle音乐(bool boo) {
		if (boo) {
			audio背景音乐.Stop();
		} else {
			audio背景音乐.Play();
		}
	}

	/// <summary>
	/// Only sets the flag; counting starts on the next Update, and calling again while a boost is
	/// active changes nothing.
	/// </summary>
	public void 小功能开通(string type) {
		if (type == "买通评委") {
			是否买通评委 = true;
		}
		if (type == "来波水军") {
			是否来波水军 = true;
		}
		if (type == "宣传造势") {
			是否宣传造势 = true;
		}
	}

	/// <summary>
	/// Per frame, each active boost loses deltaTime on both timers and shows whole seconds left,
	/// e.g. 179.6 shows "179"; at zero the flag clears, both timers reset, panel游戏's button is
	/// enabled again and the label text is restored.
	/// </summary>
	public void 小功能时间计时() {
		if (是否买通评委) {
			买通评委冷却 -= Time.deltaTime;
			买通评委加成时间 -= Time.deltaTime;
			text买通评委.text = (int)买通评委冷却 + "";
			if (买通评委冷却 <= 0) {
				是否买通评委 = false;
				买通评委冷却 = 180;
				买通评委加成时间 = 60;
				panel游戏.button买通评委.interactable = true;
				text买通评委.text="买通评委";
			}
		}
		if (是否来波水军) {
			来波水军冷却 -= Time.deltaTime;
			来波水军加成时间 -= Time.deltaTime;

			text来波水军.text = (int)来波水军冷却 + "";
			if (来波水军冷却 <= 0) {
				是否来波水军 = false;
				来波水军冷却 = 180;
				来波水军加成时间 = 60;
				panel游戏.button来波水军.interactable = true;
				text来波水军.text = "来波水军";
			}
		}
		if (是否宣传造势) {
			宣传造势冷却 -= Time.deltaTime;
			宣传造势加成时间 -= Time.deltaTime;
			text宣传造势.text = (int)宣传造势冷却 + "";
			if (宣传造势冷却 <= 0) {
				是否宣传造势 = false;
				宣传造势冷却 = 180;
				宣传造势加成时间 = 60;
				panel游戏.button宣传造势.interactable = true;
				text宣传造势.text = "宣传造势";
			}
		}
	}

	/// <summary>
	/// Copies the saved clock into hour and day so 时间 continues from there; these labels get plain
	/// numbers until the first tick adds the units.
	/// </summary>
	private void Init界面() {
		hour = list基础信息[0].Hour;
		day = list基础信息[0].Day;
		text游戏名.text = list基础信息[0].游戏名;
		text资金.text = list基础信息[0].总资金+"";
		text玉币.text = list基础信息[0].玉币 + "";
		textHour.text = list基础信息[0].Hour + "";
		textDay.text = list基础信息[0].Day + "";
	}

	/// <summary>
	/// Default abilities at level 1; the order is the index 0 to 5 that 个人Panel's toggles use.
	/// </summary>
	private void Init个人() {
		list个人.Add(new Data个人("策划能力", 1));
		list个人.Add(new Data个人("编程能力", 1));
		list个人.Add(new Data个人("美术能力", 1));
		list个人.Add(new Data个人("网络能力", 1));
		list个人.Add(new Data个人("宣传能力",1));
		list个人.Add(new Data个人("广告能力", 1));
	}

	/// <summary>
	/// Default nine trophies, with 时间 0 and none achieved, used when no trophy save loads.
	/// </summary>
	private void Init奖杯() {
		list奖杯.Add(new Data奖杯("最佳游戏", 0, false));
		list奖杯.Add(new Data奖杯("最佳独立", 0, false));
		list奖杯.Add(new Data奖杯("最具创新", 0, false));
		list奖杯.Add(new Data奖杯("神级流畅", 0, false));
		list奖杯.Add(new Data奖杯("影视级别", 0, false));
		list奖杯.Add(new Data奖杯("坚不可摧", 0, false));
		list奖杯.Add(new Data奖杯("最受欢迎", 0, false));
		list奖杯.Add(new Data奖杯("日进斗金", 0, false));
		list奖杯.Add(new Data奖杯("多谢支持", 0, false));
	}

	/// <summary>
	/// Fills the good and bad comment pools once per Awake; nothing here reads them.
	/// </summary>
	private void Init评论内容() {
		list弹幕_好评.Add("爱你鸭......");
		list弹幕_好评.Add("又出新游啦好开森");
		list弹幕_好评.Add("这游戏不错我喜欢");
		list弹幕_好评.Add("还行是我喜欢的类型");
		list弹幕_好评.Add("BUG不多玩着舒服");
		list弹幕_好评.Add("这个游戏好值得一试");
		list弹幕_好评.Add("满分推荐必须玩啊");
		list弹幕_好评.Add("沙发板凳都是我的啦");
		list弹幕_好评.Add("神一样的优化,无比流畅");
		list弹幕_好评.Add("策划大大我爱你,简直不要太好玩");
		list弹幕_好评.Add("朋友都说好,我就来玩玩,恩还真不错");
		list弹幕_好评.Add("本年度最佳游戏,没有之一");
		list弹幕_好评.Add("这剧情,太感人啦");
		list弹幕_好评.Add("关卡好刺激啊,好有神秘感");
		list弹幕_好评.Add("立绘狠好,代入感非常强 神作");
		list弹幕_好评.Add("快出新游戏,爱了爱了");
		list弹幕_好评.Add("啦啦啦,够我玩一星期的了");
		list弹幕_好评.Add("奥斯卡金奖是你的啦");
		list弹幕_好评.Add("这音乐,不要太美啊,听着好舒服");
		list弹幕_好评.Add("此游只能天上有,人间难得玩一会");

		list弹幕_差评.Add("广告太多了差评");
		list弹幕_差评.Add("刚进游戏就弹广告");
		list弹幕_差评.Add("广告模拟器鉴定完毕");
		list弹幕_差评.Add("天啊!全是广告");
		list弹幕_差评.Add("又臭又长的广告差评");
		list弹幕_差评.Add("打发下时间还行");
		list弹幕_差评.Add("勉强可以玩一下");
		list弹幕_差评.Add("技术烂到家啦");
		list弹幕_差评.Add("策划人呢出来挨打");
		list弹幕_差评.Add("我要寄红油漆啦");
		list弹幕_差评.Add("emm感觉在玩一坨屎");
		list弹幕_差评.Add("这UI简直烂到家了,弃游弃游");
		list弹幕_差评.Add("策划能力只有1分吧 简直不要太屎");
		list弹幕_差评.Add("用脚都做的比你好玩");
		list弹幕_差评.Add("闪退黑屏救命鸭");
		list弹幕_差评.Add("狗头策划 要不请我当策划吧");
		list弹幕_差评.Add("玩了你的游戏 感觉手机被黑了");
		list弹幕_差评.Add("断网了..断网了..还能不能行啊");
		list弹幕_差评.Add("太卡了..能不能优化一下啊");
		list弹幕_差评.Add("555手机太烫炸了,屎一样的优化 赔钱");
	}



	/// <summary>
	/// Each tick adds an hour and wraps after 23, e.g. hour 23 day 2 becomes hour 0 day 3. The
	/// first increment runs as soon as the coroutine starts, so a saved hour 5 shows 6 at once.
	/// </summary>
	IEnumerator 时间() {
		while (true) {
			hour++;
			if (hour > 23) { hour = 0; day += 1; }
			textHour.text = hour + "时";
			textDay.text = day + "天";
			list基础信息[0].Hour = hour;
			list基础信息[0].Day = day;
			yield return new WaitForSeconds(1);
		}
	}

	#region 加密

	/// <summary>
	/// UTF-8 bytes are AES-encrypted with a fixed key in ECB mode with PKCS7 padding, and the
	/// result is returned as Base64 text. 解密 must use the same key and settings, or existing saves
	/// fail to load and fall back to defaults.
	/// </summary>
	private string 加密(string 加密内容) {
		byte[] byKey = System.Text.ASCIIEncoding.UTF8.GetBytes("SAVE_FILE_KEY_PLACEHOLDER_000000");
		System.Security.Cryptography.RijndaelManaged aes = new System.Security.Cryptography.RijndaelManaged();
		aes.Key = byKey;
		aes.Mode = System.Security.Cryptography.CipherMode.ECB;
		aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

		System.Security.Cryptography.ICryptoTransform cTransform = aes.CreateEncryptor();
		byte[] toEncryptArray = System.Text.ASCIIEncoding.UTF8.GetBytes(加密内容);
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

		return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	/// <summary>
	/// Exact reverse of 加密: Base64 is decoded, decrypted with the same key, mode and padding, and
	/// read as UTF-8.
	/// </summary>
	private string 解密(string 解密内容) {
		byte[] byKey = System.Text.ASCIIEncoding.UTF8.GetBytes("SAVE_FILE_KEY_PLACEHOLDER_000000");
		System.Security.Cryptography.RijndaelManaged aes = new System.Security.Cryptography.RijndaelManaged();
		aes.Key = byKey;
		aes.Mode = System.Security.Cryptography.CipherMode.ECB;
		aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
		System.Security.Cryptography.ICryptoTransform cTransform = aes.CreateDecryptor();
		byte[] toEncryptArray = System.Convert.FromBase64String(解密内容);
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		// A file that is corrupt or not Base64 throws here; each load catches it and starts anew.
		return System.Text.ASCIIEncoding.UTF8.GetString(resultArray);
	}
	#endregion

	#region 数据保存
	#region data基础信息
	/// <summary>
	/// Reads the file, decrypts it, parses a JSON array and maps each element to Data基础信息. It
	/// returns on success; any failure or a missing file falls through to the default entry: name
	/// "待取名", 500 funds, 3 玉币, hour 0, day 0.
	/// </summary>
	private void 基础数据读取() {
		string 完整路径 = Application.persistentDataPath + "/基础数据.txt";
		if (System.IO.File.Exists(完整路径)) {
			try {
				string txt = System.IO.File.ReadAllText(完整路径);
				LitJson.JsonData jd = LitJson.JsonMapper.ToObject(解密(txt));
				for (int i = 0; i < jd.Count; i++) {
					// Each element is turned back into JSON text so LitJson can map it onto the
					// typed class.
					Data基础信息 data = LitJson.JsonMapper.ToObject<Data基础信息>(jd[i].ToJson());
					list基础信息.Add(data);
				}
				return;
			} catch (System.Exception e) {
				// A corrupt or cut file is logged, and this part starts anew as with no file.
				Debug.Log(e);
				// Drops entries added before the failure so the default is not mixed with partial
				// data.
				list基础信息.Clear();
			}
		}
		list基础信息.Add(new Data基础信息("待取名", 500, 3,0,0));
	}
	/// <summary>
	/// Serializes the whole list, encrypts it and overwrites the file, since CreateText truncates
	/// an existing file.
	/// </summary>
	private void 基础数据存储() {
		string jsonList = LitJson.JsonMapper.ToJson(list基础信息);
		string saveText = 加密(jsonList);
		System.IO.StreamWriter writer = System.IO.File.CreateText(Application.persistentDataPath + "/基础数据.txt");
		writer.Write(saveText);
		writer.Close();
	}
	#endregion
	#region data个人
	private void 个人数据读取() {
		string 完整路径 = Application.persistentDataPath + "/个人数据.txt";
		if (System.IO.File.Exists(完整路径)) {
			try {
				string txt = System.IO.File.ReadAllText(完整路径);
				LitJson.JsonData jd = LitJson.JsonMapper.ToObject(解密(txt));
				for (int i = 0; i < jd.Count; i++) {
					Data个人 data = LitJson.JsonMapper.ToObject<Data个人>(System.Text.RegularExpressions.Regex.Unescape(jd[i].ToJson()));
					list个人.Add(data);
				}
				return;
			} catch (System.Exception e) {
				Debug.Log(e);
				// As with the base data, partial entries are dropped and the six default abilities
				// are used instead.
				list个人.Clear();
			}
		}
		Init个人();
	}
	private void 个人数据存储() {
		string jsonList = System.Text.RegularExpressions.Regex.Unescape(LitJson.JsonMapper.ToJson(list个人));
		string saveText = 加密(jsonList);
		System.IO.StreamWriter writer = System.IO.File.CreateText(Application.persistentDataPath + "/个人数据.txt");
		writer.Write(saveText);
		writer.Close();
	}
	#endregion
	#region data游戏
	private void 游戏数据读取() {
		string 完整路径 = Application.persistentDataPath + "/游戏数据.txt";
		if (System.IO.File.Exists(完整路径)) {
			try {
				string txt = System.IO.File.ReadAllText(完整路径);
				LitJson.JsonData jd = LitJson.JsonMapper.ToObject(解密(txt));
				for (int i = 0; i < jd.Count; i++) {
					Data游戏 data = LitJson.JsonMapper.ToObject<Data游戏>(System.Text.RegularExpressions.Regex.Unescape(jd[i].ToJson()));
					list游戏.Add(data);
				}
				return;
			} catch (System.Exception e) {
				Debug.Log(e);
				list游戏.Clear();
			}
		}
		// Fallback game statistics: scores 1 and 1, views, downloads and ad income 0.
		list游戏.Add(new Data游戏(1, 1, 0, 0, 0));
	}
	private void 游戏数据存储() {
		string jsonList = System.Text.RegularExpressions.Regex.Unescape(LitJson.JsonMapper.ToJson(list游戏));
		string saveText = 加密(jsonList);
		System.IO.StreamWriter writer = System.IO.File.CreateText(Application.persistentDataPath + "/游戏数据.txt");
		writer.Write(saveText);
		writer.Close();
	}
	#endregion
	#region data奖杯
	private void 奖杯数据读取() {
		string 完整路径 = Application.persistentDataPath + "/奖杯数据.txt";
		if (System.IO.File.Exists(完整路径)) {
			try {
				string txt = System.IO.File.ReadAllText(完整路径);
				LitJson.JsonData jd = LitJson.JsonMapper.ToObject(解密(txt));
				for (int i = 0; i < jd.Count; i++) {
					Data奖杯 data = LitJson.JsonMapper.ToObject<Data奖杯>(System.Text.RegularExpressions.Regex.Unescape(jd[i].ToJson()));
					list奖杯.Add(data);
				}
				return;
			} catch (System.Exception e) {
				Debug.Log(e);
				list奖杯.Clear();
			}
		}
		// Falls back to the nine default trophies when the file is missing or cannot be read.
		Init奖杯();
	}
	private void 奖杯数据存储() {
		string jsonList = System.Text.RegularExpressions.Regex.Unescape(LitJson.JsonMapper.ToJson(list奖杯));
		string saveText = 加密(jsonList);
		System.IO.StreamWriter writer = System.IO.File.CreateText(Application.persistentDataPath + "/奖杯数据.txt");
		writer.Write(saveText);
		writer.Close();
	}
	#endregion
	#endregion

}
