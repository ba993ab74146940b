// A stand-in for the game's ranking server, not the real one. It listens on 127.0.0.1 at the port
// given (default 10003). Each read is one message: "name|downloads" keeps the highest downloads for
// that name and is answered with every name held, most downloads first, as a JSON array of
// {"游戏名", "下载量", "是否有过记录": true}; "下线了", the game's sign-off, is logged and not answered.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

public static class RankServer {
	public static void Main(string[] args) {
		TcpListener listener = Start(args.Length > 0 ? int.Parse(args[0]) : 10003);
		Console.WriteLine("RankServer listening on " + listener.LocalEndpoint);
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Starts listening on 127.0.0.1 at port (0 takes a free one) with an empty ranking.</summary>
	public static TcpListener Start(int port) {
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		_ = Accept(listener, new Dictionary<string, int>());
		return listener;
	}

	static async Task Accept(TcpListener listener, Dictionary<string, int> 下载量) {
		while (true) {
			_ = Serve(await listener.AcceptTcpClientAsync(), 下载量);
		}
	}

	static async Task Serve(TcpClient client, Dictionary<string, int> 下载量) {
		using (client) {
			NetworkStream stream = client.GetStream();
			byte[] buffer = new byte[65536];
			int length;
			while ((length = await stream.ReadAsync(buffer)) > 0) {
				string message = Encoding.UTF8.GetString(buffer, 0, length);
				if (message == "下线了") {
					Console.WriteLine(client.Client.RemoteEndPoint + " 下线了");
					continue;
				}
				int bar = message.LastIndexOf('|');
				string 游戏名 = message.Substring(0, bar);
				int 新下载量 = int.Parse(message.Substring(bar + 1));
				string reply;
				lock (下载量) {
					下载量[游戏名] = Math.Max(新下载量, 下载量.GetValueOrDefault(游戏名));
					reply = JsonSerializer.Serialize(下载量.OrderByDescending(p => p.Value)
						.Select(p => new Dictionary<string, object> { ["游戏名"] = p.Key, ["下载量"] = p.Value, ["是否有过记录"] = true }));
				}
				await stream.WriteAsync(Encoding.UTF8.GetBytes(reply));
			}
		}
	}
}
