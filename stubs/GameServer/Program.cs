// Stands in for the game's server: starts GameServerHost from the command line.
// dotnet run --project stubs/GameServer -- [--port N] [--config FILE] [--data FILE]
using System;
using System.IO;
using System.Threading;

public static class Program {
	public static void Main(string[] args) {
		int port = 7538;
		string config = Path.Combine(AppContext.BaseDirectory, "config.json");
		string data = null;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--port") port = int.Parse(args[i + 1]);
			else if (args[i] == "--config") config = args[i + 1];
			else if (args[i] == "--data") data = args[i + 1];
			else throw new ArgumentException("unknown option " + args[i]);
		}
		GameServerHost.Server server = GameServerHost.Start(port, config, data);
		Console.WriteLine("game server stand-in on 127.0.0.1:" + server.Port + ", config " + config);
		Thread.Sleep(Timeout.Infinite);
	}
}
