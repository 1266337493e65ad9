// Stand-in for Unity's Social API with a plain local Game Center (the sign-in service): one local user, best scores kept
// in memory per leaderboard; each call is printed as `gamecenter: ...`.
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
		public static void LoadScores(string board, Action<IScore[]> callback) {
			callback(best.ContainsKey(board) ? new IScore[] { new LocalScore(board, best[board]) } : new IScore[0]);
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
	public enum UserScope { Global, FriendsOnly }
	public enum TimeScope { Today, Week, AllTime }

	public struct Range {
		public int from, count;
		public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
	}

	public interface IUserProfile {
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile {
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		bool underage { get; }
	}

	public interface IScore {
		string leaderboardID { get; set; }
		long value { get; set; }
		string userID { get; }
		string formattedValue { get; }
		int rank { get; }
		void ReportScore(Action<bool> callback);
	}

	public interface ILeaderboard {
		string id { get; set; }
		UserScope userScope { get; set; }
		TimeScope timeScope { get; set; }
		Range range { get; set; }
		bool loading { get; }
		string title { get; }
		IScore localUserScore { get; }
		IScore[] scores { get; }
		void SetUserFilter(string[] userIDs);
		void LoadScores(Action<bool> callback);
	}

	public class LocalUser : ILocalUser {
		public string userName { get { return "Local User"; } }
		public string id { get { return "standin-user"; } }
		public bool authenticated { get; private set; }
		public bool underage { get { return false; } }
		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			EngineHost.Log("gamecenter: Authenticate");
			callback(true);
		}
	}

	public class LocalScore : IScore {
		public LocalScore(string board, long value) {
			leaderboardID = board;
			this.value = value;
		}
		public string leaderboardID { get; set; }
		public long value { get; set; }
		public string userID { get { return "standin-user"; } }
		public string formattedValue { get { return value.ToString(); } }
		public int rank { get { return 1; } }
		public void ReportScore(Action<bool> callback) { Social.ReportScore(value, leaderboardID, callback); }
	}

	// LocalLeaderboard: LoadScores answers the local user's best score on this board (0 when none), once signed in.
	public class LocalLeaderboard : ILeaderboard {
		public string id { get; set; }
		public UserScope userScope { get; set; }
		public TimeScope timeScope { get; set; }
		public Range range { get; set; }
		public bool loading { get { return false; } }
		public string title { get { return id; } }
		public IScore localUserScore { get; private set; }
		public IScore[] scores { get; private set; } = new IScore[0];
		public void SetUserFilter(string[] userIDs) { }
		public void LoadScores(Action<bool> callback) {
			bool ok = Social.localUser.authenticated;
			if (ok) {
				localUserScore = new LocalScore(id, Social.best.ContainsKey(id) ? Social.best[id] : 0);
				scores = new IScore[] { localUserScore };
			}
			callback(ok);
		}
	}
}
