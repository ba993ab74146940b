/*
 * Drives the game with the same typed commands and frames as the start, and checks the results in
 * the game's data and texts. Each test has its own temp save folder and ranking server; NewGame
 * builds the scene, Run advances time and Do types commands. Most tests run one frame before
 * clicking, since Start, where 游戏Panel adds its listeners, is sent on the first frame. Dispose
 * quits the engine, which resets its static state for the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the start's scene and runs frames of half a second; the ranking server stand-in
// listens on a free loopback port.
public class GameTests : IDisposable {
	readonly string save = Directory.CreateTempSubdirectory().FullName;
	readonly TcpListener server = RankServer.Start(0);
	GameManager gm;

	public void Dispose() {
		// Quit destroys every object and resets time and routines, so the next test starts from an
		// empty engine.
		Host.Quit();
		server.Stop();
	}

	// A new run of the game: its objects are built and awake, no frame has run yet.
	void NewGame() {
		GameManager.instance = null;
		SocketManager.单例 = null;
		Scene.Build(save, "127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
		gm = GameManager.instance;
	}

	static void Run(float seconds) {
		// Twice the seconds in frames of 0.5 s: Run(0.5f) is one frame, Run(25) is fifty.
		for (int i = 0; i < seconds * 2; i++) {
			Host.Frame(0.5f);
		}
	}

	static void Do(params string[] commands) {
		foreach (string command in commands) {
			Scene.Command(command);
		}
	}

	// Visits 排行 once a second until the ranking server has answered the game; a send made before the
	// socket connects is dropped, and two sends close together may reach the server as one read.
	static void VisitRankingUntilReplied() {
		// Cleared first, so only a reply to this visit ends the wait.
		SocketManager.单例.所有玩家数据 = null;
		for (int i = 0; i < 100 && SocketManager.单例.所有玩家数据 == null; i++) {
			// One click every 20 tries of 50 ms, so once a second, for at most 5 seconds.
			if (i % 20 == 0) {
				Do("click button排行");
			}
			Thread.Sleep(50);
		}
		Assert.NotNull(SocketManager.单例.所有玩家数据);
	}

	string Tabs() => string.Join(" ", new[] { gm.go游戏, gm.go个人, gm.go排行 }.Select(go => go.activeSelf ? "shown" : "hidden"));

	[Fact]
	public void NewGameStartsWithNoNameAnd500MoneyAnd3CoinsAndLevel1() {
		NewGame();
		Data基础信息 info = gm.list基础信息[0];
		Assert.Equal(("待取名", 500, 3), (info.游戏名, info.总资金, info.玉币));
		Run(0.5f);
		Do("click button个人");
		Run(0.5f);
		个人Panel panel = gm.go个人.GetComponent<个人Panel>();
		Assert.Equal(("待取名", "3"), (gm.text游戏名.text, gm.text玉币.text));
		Assert.All(new[] { panel.text策划能力, panel.text编程能力, panel.text美术能力, panel.text网络能力, panel.text宣传能力, panel.text广告能力 }, text => Assert.Equal("1", text.text));
	}

	[Fact]
	public void ClockTicksAnHourASecond() {
		NewGame();
		// 25 seconds at an hour a second is 24 hours, one day, plus 1 hour.
		Run(25);
		Assert.Equal(("1天", "1时"), (gm.textDay.text, gm.textHour.text));
	}

	[Fact]
	public void TabButtonsShowOneTabAtATime() {
		NewGame();
		Run(0.5f);
		Do("click button个人");
		Assert.Equal("hidden shown hidden", Tabs());
		Do("click button排行");
		Assert.Equal("hidden hidden shown", Tabs());
		Do("click button游戏");
		Assert.Equal("shown hidden hidden", Tabs());
	}

	[Fact]
	public void MusicToggleOnStopsTheMusicAndOffPlaysIt() {
		NewGame();
		Run(0.5f);
		Assert.True(gm.audio背景音乐.isPlaying);
		Do("click toggle音乐");
		Assert.False(gm.audio背景音乐.isPlaying);
		Do("click toggle音乐");
		Assert.True(gm.audio背景音乐.isPlaying);
	}

	[Fact]
	public void KeyASpeedsTimeUpTenfold() {
		NewGame();
		Run(0.5f);
		Do("key A");
		Run(0.5f);
		Assert.Equal(10, Time.timeScale);
	}

	[Fact]
	public void BoostCountsDownAndComesBackAfter180Seconds() {
		NewGame();
		Run(0.5f);
		Do("click button买通评委");
		Run(1);
		// One second into the 180 second cooldown the label reads 179; after the other 179 seconds
		// the label and the button come back.
		Assert.Equal("179", gm.text买通评委.text);
		Assert.False(gm.panel游戏.button买通评委.interactable);
		Run(179);
		Assert.Equal("买通评委", gm.text买通评委.text);
		Assert.True(gm.panel游戏.button买通评委.interactable);
	}

	[Fact]
	public void QuitSavesEncryptedFilesInTheSaveFolderThatTheNextRunLoadsAndACutFileStartsAnew() {
		NewGame();
		Run(0.5f);
		// The quotes and backslash in the name check that saving keeps such characters intact.
		Do("type input游戏名 \"存档\"\\", "click button取名", "click button个人");
		Run(0.5f);
		Do("click button资金升级", "click button升级确认");
		int money = gm.list基础信息[0].总资金;
		int views = gm.list游戏[0].浏览量;
		Host.Quit();
		// Neither the name nor a field name appears in any save file, so the data is not stored as
		// plain text.
		foreach (string file in new[] { "基础数据", "个人数据", "游戏数据", "奖杯数据" }) {
			string text = File.ReadAllText(Path.Combine(save, file + ".txt"));
			Assert.DoesNotContain("存档", text);
			Assert.DoesNotContain("级别", text);
		}
		NewGame();
		Assert.Equal(("\"存档\"\\", money, 2, views), (gm.list基础信息[0].游戏名, gm.list基础信息[0].总资金, gm.list个人[0].级别, gm.list游戏[0].浏览量));
		Run(0.5f);
		Assert.Equal("\"存档\"\\", gm.text游戏名.text);

		Host.Quit();
		string basic = Path.Combine(save, "基础数据.txt");
		// Cutting the basic file to 16 characters makes that file's data start anew, while the
		// level from 个人数据 still loads.
		File.WriteAllText(basic, File.ReadAllText(basic).Substring(0, 16));
		NewGame();
		Assert.Equal(("待取名", 500, 2), (gm.list基础信息[0].游戏名, gm.list基础信息[0].总资金, gm.list个人[0].级别));
	}

	[Fact]
	public void UpgradeCostsLevelTimes100ThenLevelTimes200AndACoinFrom60UpTo100() {
		NewGame();
		Run(0.5f);
		Do("click button个人");
		Run(0.5f);
		个人Panel panel = gm.go个人.GetComponent<个人Panel>();
		Data基础信息 info = gm.list基础信息[0];
		info.总资金 = 500;
		Do("click button资金升级", "click button升级确认");
		// At level 1 the cost is 1×100=100 money, so 500 becomes 400 and the coins stay at 3.
		Assert.Equal((2, 400, 3, "2"), (gm.list个人[0].级别, info.总资金, info.玉币, panel.text策划能力.text));

		gm.list个人[0].级别 = 60;
		info.总资金 = 12000;
		Do("click button资金升级");
		// At level 60 the cost is 60×200=12000 money and one coin.
		Assert.Equal(("所需资金:12000", "所需玉币:1"), (panel.text所需资金.text, panel.text所需玉币.text));
		Do("click button升级确认");
		Assert.Equal((61, 0, 2), (gm.list个人[0].级别, info.总资金, info.玉币));
		Assert.False(panel.button升级确认.gameObject.activeSelf);

		gm.list个人[0].级别 = 100;
		info.总资金 = 1000000;
		Do("click button资金升级");
		Assert.False(panel.button升级确认.gameObject.activeSelf);
	}

	[Fact]
	public void CommentRisesAndIsGoneAfter4Seconds() {
		NewGame();
		Run(0.5f);
		// The first frame's tick has spawned exactly one comment in the scene; the prefab itself
		// is not in the scene.
		Item弹幕 comment = UnityEngine.Object.FindObjectsOfType<Item弹幕>().Single();
		Run(2);
		Assert.Contains(comment.GetComponent<Text>().text, gm.list弹幕_好评.Concat(gm.list弹幕_差评));
		Assert.Equal(1, comment.transform.position.y);
		Run(2);
		Assert.DoesNotContain(comment, UnityEngine.Object.FindObjectsOfType<Item弹幕>());
	}

	[Fact]
	public void LiveDataGrowsEachSecondFromTheLevelsAndBoostsDoubleFor60Seconds() {
		NewGame();
		int[] levels = { 2, 3, 4, 5, 6, 7 };
		for (int i = 0; i < levels.Length; i++) {
			gm.list个人[i].级别 = levels[i];
		}
		Run(3);
		Data游戏 g = gm.list游戏[0];
		// Three ticks of the 游戏Panel example: views 3×150=450, downloads 3×94=282, revenue
		// 3×658=1974, and money 500+1974=2474.
		Assert.Equal((9, 12, 450, 282, 1974), (g.游戏评分, g.玩家评分, g.浏览量, g.下载量, g.广告收入));
		Assert.Equal(("2474", "282"), (gm.text资金.text, gm.panel游戏.text下载量.text));
		Do("click button买通评委", "click button来波水军", "click button宣传造势");
		Run(1);
		// One boosted tick doubles both ratings to 18 and 24, and adds (6+18)×10×2=480 views,
		// 480×24/31=371 downloads and 371×7=2597 revenue.
		Assert.Equal((18, 24, 930, 653, 4571), (g.游戏评分, g.玩家评分, g.浏览量, g.下载量, g.广告收入));
		Run(60);
		Assert.Equal((9, 12), (g.游戏评分, g.玩家评分));
	}

	[Fact]
	public void TrophyIsReachedOnceAndKeepsItsDay() {
		NewGame();
		// Level 98 gives 游戏评分 98+1+1=100, reaching 最佳游戏, and passes the threshold of 50 for 最具创新,
		// both on day 0.
		gm.list个人[0].级别 = 98;
		Run(0.5f);
		Assert.Equal("最佳游戏 第0天\n最具创新 第0天\n", gm.panel游戏.text奖杯.text);
		Assert.True(gm.audio奖杯音.isPlaying);
		gm.audio奖杯音.Stop();
		// Moving the day on checks that the reached trophy keeps day 0 and makes no sound again.
		gm.day = 3;
		Run(2);
		Assert.Equal((true, 0), (gm.list奖杯[0].是否达成, gm.list奖杯[0].时间));
		Assert.Equal("最佳游戏 第0天\n最具创新 第0天\n", gm.panel游戏.text奖杯.text);
		Assert.False(gm.audio奖杯音.isPlaying);
	}

	[Fact]
	public void NamingTheGameChangesItsNameButAnEmptyNameDoesNot() {
		NewGame();
		Run(0.5f);
		Do("type input游戏名", "click button取名");
		Assert.Equal("待取名", gm.text游戏名.text);
		Do("type input游戏名 新游戏", "click button取名");
		Assert.Equal(("新游戏", "新游戏"), (gm.text游戏名.text, gm.list基础信息[0].游戏名));
	}

	[Fact]
	public void RankingListsEveryGameByDownloadsOnTheNextVisit() {
		// Another game posts 100000 downloads and waits for the reply, so the server holds it
		// before this game connects.
		using (TcpClient other = new TcpClient("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port)) {
			other.GetStream().Write(Encoding.UTF8.GetBytes("别人的游戏|100000"));
			Assert.True(other.GetStream().Read(new byte[65536]) > 0);
		}
		NewGame();
		Run(0.5f);
		VisitRankingUntilReplied();
		Do("click button排行");
		Assert.Matches("^1 别人的游戏 100000\n2 待取名 [0-9]+\n$", gm.panel排行榜.text排行榜.text);
	}

	[Fact]
	public void RankingRepliesAgainAfterPauseAndResume() {
		NewGame();
		Run(0.5f);
		VisitRankingUntilReplied();
		Host.Pause();
		Host.Resume();
		VisitRankingUntilReplied();
	}
}
