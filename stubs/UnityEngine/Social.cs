// Stand-in for Unity's Social API with a plain local Game Center (the sign-in service): one local user, best scores kept
// in memory per leaderboard; sign-in, score reports and the leaderboard UI are printed as `gamecenter: ...`.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Social {
		static LocalUser user = new LocalUser();
		internal static Dictionary<string, long> best = new Dictionary<string, long>();

		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback) {
			EngineHost.Log("gamecenter: ReportScore " + board + " " + score);
			if (user.authenticated && (!best.ContainsKey(board) || best[board] < score)) best[board] = score;
			callback?.Invoke(user.authenticated);
		}
		public static void ShowLeaderboardUI() { EngineHost.Log("gamecenter: ShowLeaderboardUI"); }
		public static ILeaderboard CreateLeaderboard() { return new LocalLeaderboard(); }

		internal static void Reset() {
			user = new LocalUser();
			best.Clear();
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface IUserProfile {
		string id { get; }
	}

	public interface ILocalUser : IUserProfile {
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IScore {
		long value { get; set; }
	}

	public interface ILeaderboard {
		string id { get; set; }
		IScore localUserScore { get; }
		void SetUserFilter(string[] userIDs);
		void LoadScores(Action<bool> callback);
	}

	public class LocalUser : ILocalUser {
		public string id { get { return "standin-user"; } }
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			EngineHost.Log("gamecenter: Authenticate");
			callback(true);
		}
	}

	public class LocalScore : IScore {
		public LocalScore(long value) {
			this.value = value;
		}
		public long value { get; set; }
	}

	// LocalLeaderboard: LoadScores answers the local user's best score on this board (0 when none), once signed in.
	public class LocalLeaderboard : ILeaderboard {
		public string id { get; set; }
		public IScore localUserScore { get; private set; }
		public void SetUserFilter(string[] userIDs) { }
		public void LoadScores(Action<bool> callback) {
			bool ok = Social.localUser.authenticated;
			if (ok) {
				localUserScore = new LocalScore(Social.best.ContainsKey(id) ? Social.best[id] : 0);
			}
			callback(ok);
		}
	}
}
