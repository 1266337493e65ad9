// Stand-in for the iTween plugin: MoveTo, ScaleTo/ScaleFrom. A tween is an iTween component on
// its target, stepped by its Update; keys as iTween's (lower-cased): x, y, position, path, scale, time, speed, delay,
// easetype, onstart/oncomplete with ...target and ...params, sent by message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	string type, method;
	Hashtable args;
	Vector3 from, to;
	Vector3[] points;
	float time, delay, elapsed;
	bool running, stopped;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString().ToLower()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", "to", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", "to", args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scale", "from", args); }

	void Halt() {
		stopped = true;
		Destroy(this);
	}

	// A new tween of the same kind on the target replaces the one running there.
	static void Launch(GameObject target, string type, string method, Hashtable args) {
		foreach (iTween old in target.GetComponents<iTween>()) if (old.type == type) old.Halt();
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.method = method;
		t.args = Hash();
		foreach (DictionaryEntry e in args) t.args[e.Key.ToString().ToLower()] = e.Value;
		t.time = t.args.Contains("time") ? Convert.ToSingle(t.args["time"]) : 1f;
		t.delay = t.args.Contains("delay") ? Convert.ToSingle(t.args["delay"]) : 0f;
		if (method == "from") {
			t.to = t.Current();
			t.Apply(t.Target(t.to));
		}
	}

	Vector3 Current() {
		if (type == "scale") return transform.localScale;
		return transform.position;
	}

	void Apply(Vector3 v) {
		if (type == "scale") transform.localScale = v;
		else transform.position = v;
	}

	Vector3 Arg(string key, Vector3 value) {
		object v = args[key];
		return v is Vector3 vec ? vec : value;
	}

	// Target: where the keys say the tween ends (for ...From: where it starts), from the value v it starts from.
	Vector3 Target(Vector3 v) {
		Vector3 end = Arg(type == "scale" ? "scale" : "position", v);
		if (args.Contains("x")) end.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) end.y = Convert.ToSingle(args["y"]);
		return end;
	}

	void Begin() {
		running = true;
		from = Current();
		if (method != "from" && type == "move" && args["path"] is Vector3[] path) {
			points = from == path[0] ? path : Prepend(from, path);
			to = points[points.Length - 1];
		} else if (method != "from") {
			to = Target(from);
		}
		if (args.Contains("speed")) time = Length() / Convert.ToSingle(args["speed"]);
		Send("onstart");
	}

	static Vector3[] Prepend(Vector3 first, Vector3[] rest) {
		Vector3[] all = new Vector3[rest.Length + 1];
		all[0] = first;
		rest.CopyTo(all, 1);
		return all;
	}

	float Length() {
		if (points == null) return Vector3.Distance(from, to);
		float length = 0;
		for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
		return length;
	}

	Vector3 At(float e) {
		if (points == null) return from + (to - from) * e;
		float d = Length() * Mathf.Clamp01(e);
		for (int i = 1; i < points.Length; i++) {
			float seg = Vector3.Distance(points[i - 1], points[i]);
			if (d <= seg && seg > 0) return points[i - 1] + (points[i] - points[i - 1]) * (d / seg);
			d -= seg;
		}
		return to;
	}

	void Update() {
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!running) Begin();
		float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		Apply(t >= 1f ? to : At(Ease(t)));
		if (t >= 1f) {
			Halt();
			Send("oncomplete");
		}
	}

	void Send(string key) {
		if (!args.Contains(key)) return;
		GameObject target = args[key + "target"] as GameObject ?? gameObject;
		target.SendMessage((string)args[key], args[key + "params"], SendMessageOptions.DontRequireReceiver);
	}

	// easetype: the expo and back curves; any other name runs linear.
	float Ease(float t) {
		string ease = args.Contains("easetype") ? args["easetype"].ToString() : "easeOutExpo";
		const float s = 1.70158f;
		switch (ease) {
			case "easeOutExpo": return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			case "easeInBack": return t * t * ((s + 1) * t - s);
			case "easeOutBack": t -= 1; return t * t * ((s + 1) * t + s) + 1;
			default: return t;
		}
	}
}
