// Stand-in for the Unity host's player loop: parses the options, loads the scene through GameScene and turns
// each typed line of standard input into a GameScene call (tap, wait, send, pause, resume, show, quit).
// While paused (the app in the background) no frame runs: wait lets that much real time pass.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace Player {
	static class Program {
		static bool paused;

		static int Main(string[] args) {
			EngineHost.Reset();
			for (int i = 0; i < args.Length; i++) {
				string a = args[i];
				string v = i + 1 < args.Length ? args[i + 1] : null;
				if (a == "--prefs" && v != null) { EngineHost.PrefsFile = v; i++; }
				else if (a == "--seed" && v != null) { UnityEngine.Random.seed = int.Parse(v); i++; }
				else if (a == "--screen" && v != null) {
					string[] wh = v.ToLowerInvariant().Split('x');
					Screen.SetResolution(int.Parse(wh[0]), int.Parse(wh[1]), false);
					i++;
				} else {
					Console.Error.WriteLine("usage: Player [--prefs FILE] [--seed N] [--screen WxH]");
					return 2;
				}
			}
			GameScene.Build();
			bool echo = Console.IsInputRedirected;
			string line;
			while ((line = Console.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				if (echo) Console.WriteLine("> " + line);
				string[] w = line.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
				try {
					if (!Run(line, w)) return 0;
				} catch (Exception e) {
					Console.WriteLine(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
				}
			}
			return 0;
		}

		// one command; false for quit
		static bool Run(string line, string[] w) {
			float s;
			switch (w[0].ToLowerInvariant()) {
			case "quit":
			case "exit":
				return false;
			case "tap":
				if (w.Length < 2) goto default;
				GameScene.Tap(line.Substring(3).Trim());
				break;
			case "wait":
				if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s)) goto default;
				if (paused) Thread.Sleep(TimeSpan.FromSeconds(s));
				else GameScene.Wait(s);
				break;
			case "pause":
				paused = true;
				GameScene.Pause();
				break;
			case "resume":
				paused = false;
				GameScene.Resume();
				break;
			case "send":
				if (w.Length < 3) goto default;
				GameScene.Send(w[1], w[2], w.Length > 3 ? w[3] : null);
				break;
			case "show":
				Console.Write(GameScene.Show(w.Length > 1 ? line.Substring(4).Trim() : null));
				break;
			default:
				Console.WriteLine("commands: tap NAME | wait SECONDS | send OBJECT METHOD [ARG] | pause | resume | show [NAME] | quit");
				break;
			}
			return true;
		}
	}
}
