using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of the tests: each test starts from the game's first static values, an empty engine and, on Start,
// the player's scene; the log lines (prints, Android calls, sounds) are kept in Lines.
public abstract class GameTest : IDisposable {
	static readonly List<KeyValuePair<FieldInfo, object>> Statics = new List<KeyValuePair<FieldInfo, object>>();
	protected readonly List<string> Lines = new List<string>();
	protected readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	static GameTest() {
		foreach (Type t in typeof(GameControl).Assembly.GetTypes()) {
			if (t.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (f.IsLiteral || f.IsInitOnly) continue;
				Statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}
	}

	static object Copy(object v) {
		if (v is ArrayList a) return a.Clone();
		if (v is Hashtable h) return h.Clone();
		return v;
	}

	protected GameTest() {
		Restore();
		Environment.SetEnvironmentVariable("UNITY_STANDIN_PROXY", null);
	}

	void Restore() {
		foreach (KeyValuePair<FieldInfo, object> s in Statics) s.Key.SetValue(null, Copy(s.Value));
		EngineHost.Reset();
		EngineHost.Log = Lines.Add;
	}

	// a launch of the game on the test's prefs file, as the player does it
	protected GameControl Start(int seed = 1) {
		Restore();
		EngineHost.PrefsFile = PrefsPath;
		UnityEngine.Random.seed = seed;
		return GameScene.Build();
	}

	protected bool Logged(string text) {
		return Lines.Exists(l => l.Contains(text));
	}

	protected int Count(string text) {
		return Lines.FindAll(l => l.Contains(text)).Count;
	}

	public void Dispose() {
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("UNITY_STANDIN_PROXY", null);
		if (File.Exists(PrefsPath)) File.Delete(PrefsPath);
	}
}
