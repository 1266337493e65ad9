/*
 * Builds each component on a new GameObject, drives it through EngineHost frame by frame or for a
 * stretch of seconds, and checks what it leaves behind. The checks cover frames and texture
 * offsets, angles, positions and scales, messages caught by a Probe, GL records, and an empty log.
 * Small helpers create objects, step frames, compare values within 0.001 and track the extremes of
 * a value over time. Several expected values map world and design points by x = (design x − 240) /
 * 100 and y = (400 − design y) / 100, so (240,400) is the origin and (340,300) is (1,1).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// The game's components (clips, animations, timers, splines, lines) driven through frames on the stand-in engine.
public class ComponentTests : GameTest {
	// receives what the timers send: calls by name, progress fractions, the position at each step
	public class Probe : MonoBehaviour {
		/// <summary>
		/// Each list grows in call order, so Percents and Positions pair up by index when
		/// OnMoveFonting fills them.
		/// </summary>
		public List<string> Calls = new List<string>();
		public List<float> Percents = new List<float>();
		public List<Vector3> Positions = new List<Vector3>();
		void Tick() { Calls.Add("Tick"); }
		/// <summary>
		/// Records "Done" alone when the message has no parameters, and otherwise "Done" plus the
		/// table's k entry, so "Done v" shows that the params table arrived.
		/// </summary>
		void Done(Hashtable p) { Calls.Add("Done" + (p == null ? "" : " " + p["k"])); }
		/// <summary>
		/// The cast needs the Percent entry to be a boxed float; any other type throws.
		/// </summary>
		void Step(Hashtable p) { Percents.Add((float)p["Percent"]); }
		/// <summary>
		/// Reads the position at the moment of the message, so each reported fraction can be
		/// checked against where the object stood.
		/// </summary>
		void OnMoveFonting(Hashtable p) {
			Percents.Add((float)p["Percent"]);
			Positions.Add(transform.position);
		}
	}

	static T New<T>(string name) where T : Component {
		return new GameObject(name).AddComponent<T>();
	}

	static void Frames(int n) {
		for (int i = 0; i < n; i++) EngineHost.Frame();
	}

	/// <summary>
	/// The range is inclusive, ±0.001 around the expected value.
	/// </summary>
	static void Near(float expected, float actual) {
		Assert.InRange(actual, expected - 0.001f, expected + 0.001f);
	}

	static void Near(Vector3 expected, Vector3 actual) {
		Near(expected.x, actual.x);
		Near(expected.y, actual.y);
		Near(expected.z, actual.z);
	}

	/// <summary>
	/// Gives the signed shortest turn in degrees, in [-180, 180), so a step across 0/360 still
	/// reads small. From 355 to 5: (−350 % 360 + 540) % 360 − 180 = 10; from 5 to 355 it gives −10.
	/// The +540 keeps the left operand positive, since C#'s % keeps the sign of the dividend.
	/// </summary>
	static float Turn(float from, float to) {
		return ((to - from) % 360 + 540) % 360 - 180;
	}

	// min and max of a value read after each frame for that many seconds
	static float[] Track(Func<float> read, float seconds) {
		// The extremes start reversed so the first reading sets both; a value that never changes
		// comes back twice, as the delay checks expect.
		float[] r = { float.MaxValue, float.MinValue };
		// Steps whole frames while the summed frame time stays under the given seconds, reading
		// once after each frame.
		for (float t = 0; t < seconds; t += EngineHost.FrameTime) {
			EngineHost.Frame();
			r[0] = Mathf.Min(r[0], read());
			r[1] = Mathf.Max(r[1], read());
		}
		return r;
	}

	[Fact]
	public void MovieClipPlaysStopsAtAFrameLoopsAndGoesBack() {
		int done = 0;
		MovieClip mc = New<MovieClip>("Clip");
		mc.gameObject.AddComponent<Renderer>();
		mc.addEventListener(MovieClip.MOVIE_COMPLETED, () => done++);
		// The expected offsets fit a sheet of five columns and two rows, with frame n at index n −
		// 1. Frame 3 is index 2, x 2/5 = 0.4, row 0; frame 10 is index 9, x 0.8, row 1 giving y
		// 0.5; frame 7 is index 6, x 0.2, row 1.
		mc.init(2, 5, 1, false, false, true);
		Frames(4);
		Assert.Equal(3, mc.currentFrame);
		Assert.Equal(new Vector2(0.4f, 0f), mc.renderer.material.mainTextureOffset);
		// A further second takes the clip to its last frame, 10, and fires the completion listener
		// once.
		EngineHost.Run(1);
		Assert.Equal(10, mc.currentFrame);
		Assert.Equal(new Vector2(0.8f, 0.5f), mc.renderer.material.mainTextureOffset);
		Assert.Equal(1, done);

		// Going back to frame 3 stops there with no completion; going back to frame 1 counts as
		// one, raising done to 2.
		mc.backAndStopAtFrame(3);
		EngineHost.Run(1);
		Assert.Equal(3, mc.currentFrame);
		Assert.False(mc.isRunning());
		mc.backAndStopAtFrame(1);
		EngineHost.Run(1);
		Assert.Equal(1, mc.currentFrame);
		Assert.Equal(2, done);
		mc.playAndStopAtFrame(5, 7);
		EngineHost.Run(1);
		Assert.Equal(7, mc.currentFrame);
		Assert.Equal(new Vector2(0.2f, 0.5f), mc.renderer.material.mainTextureOffset);
		mc.gotoAndStop(1);
		// Stepping back from frame 1 wraps to the last frame without firing the listener.
		mc.prevFrame();
		Assert.Equal(10, mc.currentFrame);
		Assert.Equal(2, done);

		MovieClip loop = New<MovieClip>("Loop");
		loop.gameObject.AddComponent<Renderer>();
		loop.addEventListener(MovieClip.MOVIE_COMPLETED, () => done++);
		// This clip differs only in the fifth argument: after 11 frames it has wrapped to frame 1,
		// it keeps running, and it never fires completion, so done stays 2.
		loop.init(2, 5, 1, false, true, true);
		Frames(11);
		Assert.Equal(1, loop.currentFrame);
		EngineHost.Run(1);
		Assert.True(loop.isRunning());
		Assert.Equal(2, done);

		MovieClip once = New<MovieClip>("Once");
		once.gameObject.AddComponent<Renderer>();
		once.init(1, 3, 1, true, false, true);
		EngineHost.Run(1);
		// Comparing a destroyed object with null is true through Unity's overloaded equality, so
		// this shows the clip removed its own object when it finished.
		Assert.True(once == null);
		// Nothing was written to the log during the test.
		Assert.Empty(Lines);
	}

	[Fact]
	public void AnimRotationTurnsOneCycleAfterItsDelayThenStopsOrLoops() {
		AnimRotation once = New<AnimRotation>("Once");
		once.Init(new Hashtable { { "Add_Rotation_z", 10 }, { "AnimDelay", 0.5f }, { "autoStart", true } });
		AnimRotation loop = New<AnimRotation>("Loop");
		loop.Init(new Hashtable { { "Add_Rotation_z", 10 }, { "isLoop", true }, { "ReverseRotation", false }, { "autoStart", true } });
		EngineHost.Run(0.5f);
		// Read after exactly the delay, the first turn has not happened yet.
		Assert.Equal(0f, once.transform.eulerAngles.z);
		EngineHost.Run(0.5f);
		float a = once.transform.eulerAngles.z, b = loop.transform.eulerAngles.z;
		EngineHost.Frame();
		// Once turns +10 degrees per frame, while loop, with ReverseRotation false, turns −10.
		Near(10, Turn(a, once.transform.eulerAngles.z));
		Near(-10, Turn(b, loop.transform.eulerAngles.z));
		// Two seconds later once has finished a full turn and is back at 0, while loop still turns
		// each frame.
		EngineHost.Run(2);
		Assert.False(once.isRunAnim);
		Near(0, once.transform.eulerAngles.z);
		b = loop.transform.eulerAngles.z;
		EngineHost.Frame();
		Assert.True(loop.isRunAnim);
		Near(-10, Turn(b, loop.transform.eulerAngles.z));
		Assert.Empty(Lines);
	}

	[Fact]
	public void AnimUpDownRisesAndSinksOneCycleAfterItsDelayThenStopsOrLoops() {
		AnimUpDown once = New<AnimUpDown>("Once");
		once.transform.localPosition = new Vector3(2, 1, 0);
		// From y 1 the assertions expect a peak near 1 + 0.5 and a low near 1 − 0.3, so both
		// distances count from the start height, followed by an exact return to (2,1,0).
		once.Init(new Hashtable { { "UpDis", 0.5f }, { "DownDis", 0.3f }, { "UpTime", 0.3f }, { "DownTime", 0.3f }, { "AnimDelay", 0.3f }, { "autoStart", true } });
		AnimUpDown loop = New<AnimUpDown>("Loop");
		loop.Init(new Hashtable { { "isLoop", true }, { "autoStart", true } });
		// During the 0.3 s delay y never leaves 1, while loop, which has no delay, has already
		// moved.
		float[] wait = Track(() => once.transform.localPosition.y, 0.3f);
		Assert.Equal(new[] { 1f, 1f }, wait);
		Assert.NotEqual(0f, loop.transform.localPosition.y);
		float[] range = Track(() => once.transform.localPosition.y, 2.5f);
		Assert.InRange(range[1], 1.4f, 1.5f);
		Assert.InRange(range[0], 0.7f, 0.76f);
		Assert.False(once.isRunAnim);
		Assert.Equal(new Vector3(2, 1, 0), once.transform.localPosition);
		// With only isLoop and autoStart set, loop swings within about ±0.075 around its start
		// height, 0.
		float[] more = Track(() => loop.transform.localPosition.y, 3.4f);
		Assert.True(loop.isRunAnim);
		Assert.InRange(more[1], 0.07f, 0.08f);
		Assert.InRange(more[0], -0.08f, -0.07f);
		Assert.Empty(Lines);
	}

	[Fact]
	public void AnimScaleSwellsAndShrinksOneCycleAfterItsDelayThenStopsOrLoops() {
		AnimScale once = New<AnimScale>("Once");
		// From scale 1 the expected extremes are about 1 + 0.2 and 1 − 0.3, with an exact return
		// to one.
		once.Init(new Hashtable { { "ScaleBig", 0.2f }, { "ScaleSmall", 0.3f }, { "ToBigTime", 0.2f }, { "ToSmallTime", 0.3f }, { "AnimDelay", 0.3f }, { "autoStart", true } });
		AnimScale loop = New<AnimScale>("Loop");
		loop.Init(new Hashtable { { "isLoop", true }, { "autoStart", true } });
		Assert.Equal(new[] { 1f, 1f }, Track(() => once.transform.localScale.x, 0.3f));
		Assert.NotEqual(1f, loop.transform.localScale.x);
		float[] range = Track(() => once.transform.localScale.x, 2f);
		Assert.InRange(range[1], 1.15f, 1.2f);
		Assert.InRange(range[0], 0.7f, 0.75f);
		Assert.False(once.isRunAnim);
		Assert.Equal(Vector3.one, once.transform.localScale);
		float[] more = Track(() => loop.transform.localScale.x, 2.8f);
		Assert.True(loop.isRunAnim);
		Assert.InRange(more[1], 1.04f, 1.05f);
		Assert.InRange(more[0], 0.78f, 0.8f);
		Assert.Empty(Lines);
	}

	[Fact]
	public void FlyScoreFliesAlongItsCurveAndTellsItsScoreBeforeItIsGone() {
		GameObject timer = EngineHost.NewPrefab("Timer");
		timer.AddComponent<IntervalTimer>();
		FlyScore_style fly = New<FlyScore_style>("Fly");
		fly.TimerLink = timer.GetComponent<IntervalTimer>();
		fly.Txt = New<GameScoreScript>("Txt");
		fly.Txt.transform.parent = fly.transform;
		Probe probe = fly.gameObject.AddComponent<Probe>();
		List<string> ends = new List<string>();
		// The listener records the score, whether the fly still exists, its position and its scale
		// at the moment of the event. The expected string therefore shows that the end event comes
		// before destruction, at (1,2,0) and scale 0.8.
		fly.addEventListener(GameEvent.FLY_SCORE_END, (CEvent e) => ends.Add((e.data as FlyEvent).Score + " " + (fly != null) + " " + fly.transform.position + " " + fly.transform.localScale));

		// Seed 3, one discarded draw and two offsets rebuild the splines the fly is expected to
		// follow; seeding 3 again before init makes init draw the same numbers.
		UnityEngine.Random.seed = 3;
		UnityEngine.Random.Range(0f, 2f);
		float rx = UnityEngine.Random.Range(-0.2f, 0.2f), ry = UnityEngine.Random.Range(-0.2f, 0.2f);
		// The keys run from design (140,400) to (340,200), which map to the init points (−1,0,0)
		// and (1,2,0). Each middle key is the end key plus the start's offset from it, scaled by
		// 1.02 + rx or 1.04 + ry.
		Spline sx = new Spline(140, (140 - 340) * (1.02f + rx) + 340, 340), sy = new Spline(400, (400 - 200) * (1.04f + ry) + 200, 200);
		UnityEngine.Random.seed = 3;
		fly.transform.position = new Vector3(5, 5, 0);
		fly.init(50, new Vector3(-1, 0, 0), new Vector3(1, 2, 0), new Hashtable { { "maxTime", 1f }, { "delay", 0.3f } });
		// During the 0.3 s delay the fly already sits at its start point but has reported no
		// progress.
		EngineHost.Run(0.3f);
		Assert.Equal(new Vector3(-1, 0, 0), fly.transform.position);
		Assert.Empty(probe.Percents);
		EngineHost.Run(0.7f);
		Assert.Empty(ends);
		// The first reported fraction is 0, and every reported position must match both splines at
		// its own fraction.
		Assert.Equal(0f, probe.Percents[0]);
		for (int i = 0; i < probe.Percents.Count; i++)
			Near(new Vector3((sx.getPoint(probe.Percents[i]) - 240) / 100, (400 - sy.getPoint(probe.Percents[i])) / 100, 0), probe.Positions[i]);
		EngineHost.Run(0.2f);
		Assert.Equal(new[] { "50 True (1.0, 2.0, 0.0) (0.8, 0.8, 0.8)" }, ends);
		// Afterwards the fly is destroyed and the scene has no root objects.
		Assert.True(fly == null);
		Assert.Empty(EngineHost.SceneRoots);
		Assert.Empty(Lines);
	}

	[Fact]
	public void IntervalTimerLoopsOnceOrOverATimeAfterItsDelayAndPausesAndResumes() {
		IntervalTimer loop = New<IntervalTimer>("Loop");
		Probe ticks = loop.gameObject.AddComponent<Probe>();
		// The first tick is expected after 0.7 s and by 1 s, which fits a 0.2 s delay before a 0.5
		// s interval; a null target sends to the timer's own object.
		loop.StartIntervalLoop("Tick", null, null, 0.5f, 0.2f);
		IntervalTimer one = New<IntervalTimer>("One");
		Probe done = one.gameObject.AddComponent<Probe>();
		one.StartIntervalOneTime("Done", new Hashtable { { "k", "v" } }, done.gameObject, 0.5f, 0.2f);
		IntervalTimer inTime = New<IntervalTimer>("InTime");
		Probe steps = inTime.gameObject.AddComponent<Probe>();
		// Sends Step with a rising Percent through the run, then Done without params to the given
		// object.
		inTime.StartIntervalLoopInTimer("Step", null, steps.gameObject, "Done", null, 0.5f, 0.2f);

		EngineHost.Run(0.7f);
		Assert.Empty(ticks.Calls);
		Assert.Empty(done.Calls);
		Assert.Empty(steps.Calls);
		// Step has already reported fraction 0 before any tick or Done arrives.
		Assert.Equal(0f, steps.Percents[0]);
		EngineHost.Run(0.3f);
		Assert.Equal(new[] { "Tick" }, ticks.Calls);
		Assert.Equal(new[] { "Done v" }, done.Calls);
		Assert.Equal(new[] { "Done" }, steps.Calls);
		Assert.InRange(steps.Percents[steps.Percents.Count - 1], 0.9f, 1f);
		for (int i = 1; i < steps.Percents.Count; i++) Assert.True(steps.Percents[i] > steps.Percents[i - 1]);
		Assert.False(one.isRunning() || inTime.isRunning());

		// No tick arrives while the timer is paused. After resuming, the next tick comes between
		// 0.2 and 0.4 s later, and then one every 0.5 s, two more in 1.2 s.
		loop.PauseTimer();
		EngineHost.Run(1);
		Assert.Single(ticks.Calls);
		loop.ResumeTimer();
		EngineHost.Run(0.2f);
		Assert.Single(ticks.Calls);
		EngineHost.Run(0.2f);
		Assert.Equal(2, ticks.Calls.Count);
		EngineHost.Run(1.2f);
		Assert.Equal(4, ticks.Calls.Count);
		loop.PauseTimer();
		// After clearing, a restart with last argument 0 ticks once within 0.6 s; the finished
		// one-time and in-timer runs send nothing more.
		loop.ClearInterval();
		loop.StartIntervalLoop("Tick", null, null, 0.5f, 0);
		EngineHost.Run(0.6f);
		Assert.Equal(5, ticks.Calls.Count);
		Assert.Equal(new[] { "Done v" }, done.Calls);
		Assert.Equal(new[] { "Done" }, steps.Calls);
		Assert.Empty(Lines);
	}

	[Fact]
	public void SplinePassesThroughItsKeysWithTheCommentsTangentsAndPoints() {
		Spline sp = new Spline(0, 10, 40);
		// Get2Keys gives the slope at each key: 10 − 0 = 10 at the first, (40 − 0) / 2 = 20 at the
		// middle, 40 − 10 = 30 at the last.
		Assert.Equal(new[] { 10f, 20f, 30f }, new[] { sp.Get2Keys(0, 1), sp.Get2Keys(1, 1), sp.Get2Keys(2, 1) });
		// The points match cubic Hermite segments with those slopes and keys at 0, 0.5 and 1.
		// Halfway through the first segment: 0.5·0 + 0.125·10 + 0.5·10 − 0.125·20 = 3.75. Halfway
		// through the second: 0.5·10 + 0.125·20 + 0.5·40 − 0.125·30 = 23.75. Input past 1 holds
		// the last key.
		Assert.Equal(new[] { 0f, 3.75f, 10f, 23.75f, 40f, 40f }, new[] { sp.getPoint(0), sp.getPoint(0.25f), sp.getPoint(0.5f), sp.getPoint(0.75f), sp.getPoint(1), sp.getPoint(1.5f) });
	}

	[Fact]
	public void VecMovesWithDampedVelocityAndPullsLinksBackToTheirLength() {
		Vec v = new Vec(8, 3);
		v.x = 10;
		// Velocity becomes (x − px) · 0.9 = (10 − 8) · 0.9 = 1.8, px takes the old x 10, and x
		// becomes 10 + 1.8 = 11.8; y, with no motion, stays 3.
		v.update(0.9f);
		Near(11.8f, v.x);
		Near(1.8f, v.vx);
		Assert.Equal(new[] { 10f, 3f, 3f, 0f }, new[] { v.px, v.y, v.py, v.vy });

		Vec a = new Vec(0, 0), b = new Vec(10, 0);
		// The link keeps the distance at the time it is added, 10.
		a.addLink(b);
		b.x = 12;
		// Stretched to 12, the extra 2 is split evenly: a moves +1 and b −1, back to 10 apart.
		a.adjustLinks();
		Assert.Equal(new[] { 1f, 11f }, new[] { a.x, b.x });
		// With 0.5 both move 2.5 toward each other, leaving them 5 apart.
		a.adjustLinks2(0.5f);
		Assert.Equal(new[] { 3.5f, 8.5f }, new[] { a.x, b.x });
		// Only b moves, placed 10 from a along x: 3.5 + 10 = 13.5, with y 0.
		a.adjustUnitRate(b, 10, 0);
		Assert.Equal(new[] { 3.5f, 13.5f, 0f }, new[] { a.x, b.x, b.y });
		Vec c = new Vec(3.5f, 0);
		// c lies on a at distance 0, and neither point moves.
		a.adjustUnit(c, 10);
		Assert.Equal(new[] { 3.5f, 3.5f }, new[] { a.x, c.x });
	}

	static List<Vector3> Vertices() {
		List<Vector3> list = new List<Vector3>();
		// Parses each "Vertex x y z" record in order with the invariant culture, so a decimal
		// point parses under any locale.
		foreach (string r in GL.Records) {
			if (!r.StartsWith("Vertex ")) continue;
			string[] p = r.Split(' ');
			list.Add(new Vector3(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture), float.Parse(p[3], CultureInfo.InvariantCulture)));
		}
		return list;
	}

	[Fact]
	public void LineDrawsSegmentsAtWidthOneQuadsOtherwiseAndHitTestsDesignPoints() {
		new GameObject("Camera").AddComponent<Camera>().tag = "MainCamera";
		// These design points map to world (0,0), (1,0), (1,1): one segment along x and one along
		// y.
		ArrayList pts = new ArrayList { new Vec(240, 400), new Vec(340, 400), new Vec(340, 300) };
		LineEffect thin = new LineEffect(null);
		thin.reset(pts, 1);
		thin.RenderLines();
		float z = 0.3f + 0.00001f, w = 1f / 480 * 4 * 2.5f;
		// Begin 1 is GL.LINES: at width 1 the two segments are drawn as plain lines, two vertices
		// each, and each segment sets white once.
		Assert.Equal(new[] { "Begin 1", "End" }, GL.Records.FindAll(r => r.StartsWith("Begin") || r == "End"));
		Assert.Equal(2, GL.Records.FindAll(r => r == "Color " + Color.white).Count);
		List<Vector3> v = Vertices();
		Vector3[] expected = { new Vector3(0, 0, z), new Vector3(1, 0, z), new Vector3(1, 0, z), new Vector3(1, 1, z) };
		Assert.Equal(expected.Length, v.Count);
		for (int i = 0; i < v.Count; i++) Near(expected[i], v[i]);

		GL.Records.Clear();
		Line line = new Line();
		line.pts = pts;
		line.RenderLines();
		// Begin 7 is GL.QUADS: the default Line draws each segment as a quad offset ±w across it,
		// in y for the horizontal segment and in x for the vertical one.
		Assert.Equal(new[] { "Begin 7", "End" }, GL.Records.FindAll(r => r.StartsWith("Begin") || r == "End"));
		v = Vertices();
		expected = new[] { new Vector3(0, w, z), new Vector3(0, -w, z), new Vector3(1, -w, z), new Vector3(1, w, z),
			new Vector3(1 - w, 0, z), new Vector3(1 + w, 0, z), new Vector3(1 + w, 1, z), new Vector3(1 - w, 1, z) };
		Assert.Equal(expected.Length, v.Count);
		for (int i = 0; i < v.Count; i++) Near(expected[i], v[i]);

		GameObject box = new GameObject("Box");
		box.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		box.transform.position = new Vector3(1, 1, 0);
		GameObject other = new GameObject("Other");
		// (340,300) is world (1,1), the box's centre, and (360,280) is (1.2,1.2), inside its 0.25
		// half size, so it is found through the list even though other comes first. Other has no
		// collider, and (240,400), world (0,0), lies outside the box.
		Assert.True(line.HitTestObject(new Vector3(340, 300, 0), box, null));
		Assert.True(line.HitTestObject(new Vector3(360, 280, 0), null, new ArrayList { other, box }));
		Assert.False(line.HitTestObject(new Vector3(340, 300, 0), other, new ArrayList { other }));
		Assert.False(line.HitTestObject(new Vector3(240, 400, 0), box, null));
	}
}
