using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

// The start: plays Unity's part for the game's scene, running frames in real time while it reads
// typed commands. Arguments: the save folder (./save), the ranking server's address and port
// (127.0.0.1 10003).
public static class Program {
	public static void Main(string[] args) {
		string save = Path.GetFullPath(args.Length > 0 ? args[0] : "./save");
		Directory.CreateDirectory(save);
		Scene.Build(save, args.Length > 1 ? args[1] : "127.0.0.1", args.Length > 2 ? int.Parse(args[2]) : 10003);
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() => {
			string line;
			while ((line = System.Console.ReadLine()) != null) {
				lines.Add(line);
			}
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		Stopwatch clock = Stopwatch.StartNew();
		while (true) {
			Host.Frame((float)clock.Elapsed.TotalSeconds);
			clock.Restart();
			while (lines.TryTake(out string line)) {
				if (!Scene.Command(line)) {
					Host.Quit();
					return;
				}
			}
			if (lines.IsCompleted) {
				Host.Quit();
				return;
			}
			Thread.Sleep(20);
		}
	}
}
