// Stand-in for the Unity host: loads the game's scene the way Unity would (the GameControl object, the
// children and prefabs its inspector fields name, with the inspector values the code depends on and blank
// placeholder art) and drives the player loop (taps, waits, native messages, application pause) and
// describes what is on screen. The Player and the tests use it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class GameScene {
	public static GameControl Control;
	static Dictionary<string, object> prefabs;
	static readonly MethodInfo addComponent = typeof(GameObject).GetMethods()
		.First(m => m.Name == "AddComponent" && m.IsGenericMethodDefinition && m.GetParameters().Length == 0);

	// design positions (Flash pixels of a parent at the screen centre) of the objects named by inspector fields
	static readonly Dictionary<string, string> Layout = new Dictionary<string, string> {
		{"GameControl.CameraAdaptation", "240,400"}, {"ScreenAdaptation.Buttom", "240,780"},
		{"MenuPage.Icon", "240,170"}, {"MenuPage.PlayButton", "240,380"}, {"MenuPage.MoreButton", "240,460"},
		{"MenuPage.HelpButton", "240,540"}, {"MenuPage.RankButton", "240,620"},
		{"MenuPage.SoundBtn", "60,730"}, {"MenuPage.SoundX", "60,730"}, {"MenuPage.MusicBtn", "140,730"}, {"MenuPage.MusicX", "140,730"},
		{"MenuPage.FeedBackBtn", "340,730"}, {"MenuPage.FaceBookBtn", "420,730"},
		{"HelpPage.WinName", "240,90"}, {"HelpPage.Icon", "240,200"}, {"HelpPage.HelpTxt", "40,300"},
		{"HelpPage.Play", "240,480"}, {"HelpPage.More", "240,560"}, {"HelpPage.Menu", "240,640"},
		{"HelpPage.SoundBtn", "60,730"}, {"HelpPage.SoundX", "60,730"}, {"HelpPage.MusicBtn", "140,730"}, {"HelpPage.MusicX", "140,730"},
		{"HelpPage.FeedBackBtn", "340,730"}, {"HelpPage.FaceBookBtn", "420,730"},
		{"LevelPage.MenuButton", "50,40"}, {"LevelPage.levelHighScore", "240,40"}, {"LevelPage.GemNum", "360,40"},
		{"LevelPage.ShopButtom", "440,40"}, {"LevelPage.flipPrev", "50,740"}, {"LevelPage.flipNext", "430,740"},
		{"MainPage.PausedButtom", "40,40"}, {"MainPage.ScoreNum", "160,40"}, {"MainPage.gameTimer", "300,40"},
		{"MainPage.Gem_num", "400,40"}, {"MainPage.SearchButtom", "100,750"}, {"MainPage.FrushButtom", "240,750"},
		{"MainPage.ShopButtom", "380,750"},
		{"PausedWin.TxtTitle", "240,300"}, {"PausedWin.ResumeButton", "240,400"}, {"PausedWin.MenuButton", "240,480"},
		{"GameOverWin.TxtTitle", "240,300"}, {"GameOverWin.TxtLevel", "240,360"}, {"GameOverWin.OkButton", "240,480"},
		{"LevelCompleteWin.TxtTitle", "240,220"}, {"LevelCompleteWin.Stars", "180,290;240,290;300,290"},
		{"LevelCompleteWin.TimeBonusNum", "240,360"}, {"LevelCompleteWin.ScoreNum", "240,420"},
		{"LevelCompleteWin.BestNum", "240,480"}, {"LevelCompleteWin.OkButton", "240,560"},
		{"NoMoreLink.NoMoreTxt", "240,400"}, {"newRecordWin.recordTxt", "240,400"}, {"TextTip.Text", "240,400"},
		{"TextTip.leftObj", "240,400"}, {"TextTip.centerObj", "240,400"}, {"TextTip.rightObj", "240,400"},
		{"LockGameView.TxtTitle", "240,250"}, {"LockGameView.TxtContent", "12,330"}, {"LockGameView.GooglePlayButton", "240,520"},
		{"Shop.TxtContent", "240,330"}, {"Shop.AppButton", "240,450"}, {"Shop.CloseButton", "400,250"},
		{"LevelSelectThume.Stars", "225,380;240,375;255,380"}, {"LevelIcon.Light", "240,410"},
	};
	// the elements of the arrays the inspector fills, by name (the code picks them by index)
	static readonly Dictionary<string, string> Names = new Dictionary<string, string> {
		{"Fruit.Kinds", "Kind1,Kind2,Kind3,Kind4"}, {"LevelCompleteWin.Stars", "Star1,Star2,Star3"},
		{"LevelSelectThume.Stars", "Star1,Star2,Star3"}, {"MultipleView.Views", "Locked,Open"},
		{"SoundManage.StarsClip", "Star1Clip,Star2Clip,Star3Clip"},
		{"wintop.title", "RateTitle,Title1,AppTitle"}, {"wintopMess.message", "RateMessage,ThanksMessage"},
		{"wincenterbutton.title", "Like,NoLike,Title2,View"}, {"winButtomButton.title", "Title0,Title1,Close"},
	};
	// fields the code Instantiates that are not named *_link
	static readonly HashSet<string> PrefabFields = new HashSet<string> {
		"GameScoreScript.num", "TextTip.hideTime", "wintop.title", "wintopMess.message", "wincenterbutton.title", "winButtomButton.title",
	};
	// objects without art of their own
	static readonly Type[] NoArt = { typeof(GameControl), typeof(ScreenAdaptation), typeof(SoundBase), typeof(UHttp), typeof(IntervalTimer),
		typeof(GameCenter), typeof(PhoneInterface), typeof(AdS), typeof(GameTimer), typeof(GameScoreScript), typeof(Num), typeof(Fonts),
		typeof(GameFonts), typeof(NumEffect), typeof(PageInterface), typeof(Fruit), typeof(PopScore_style), typeof(FlyScore_style), typeof(FlowAds), typeof(MultipleView) };
	const string FontMode = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789,.!? ";

	// Loads the scene: call after EngineHost.Reset and the options (prefs file, seed, screen). Runs the first
	// frames, so GameControl.Start and the first page's Start and OnInit have run when it returns.
	public static GameControl Build() {
		prefabs = new Dictionary<string, object>();
		GameObject go = new GameObject("GameControl");
		go.SetActive(false);
		Make(go, typeof(GameControl), "GameControl", false);
		go.SetActive(true);
		EngineHost.Frame();
		EngineHost.Frame();
		EngineHost.Frame();
		return Control;
	}

	static Component Add(GameObject go, Type t) {
		return (Component)addComponent.MakeGenericMethod(t).Invoke(go, null);
	}

	static Component Make(GameObject go, Type t, string role, bool asset) {
		Component c = Add(go, t);
		if (asset) prefabs[t.Name] = c;
		if (c is GameControl) Control = (GameControl)c;
		Setup(c, role);
		Fill(c, asset);
		return c;
	}

	static object Prefab(Type t, string key) {
		object p;
		if (prefabs.TryGetValue(key, out p)) return p;
		GameObject go = EngineHost.NewPrefab(t == typeof(GameObject) ? key.Substring(key.IndexOf('.') + 1) : t.Name);
		if (t == typeof(GameObject)) {
			prefabs[key] = go;
			if (!key.ToLowerInvariant().Contains("empty")) Art(go);
			return go;
		}
		return Make(go, t, t.Name, true);
	}

	static GameObject Child(Transform parent, string name, string role, int index) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		string pos;
		if (Layout.TryGetValue(role, out pos)) {
			string[] xy = pos.Split(';')[index].Split(',');
			go.transform.localPosition = new Vector3((float.Parse(xy[0], CultureInfo.InvariantCulture) - 240) / 100f,
				(400 - float.Parse(xy[1], CultureInfo.InvariantCulture)) / 100f, 0);
		}
		return go;
	}

	static void Art(GameObject go) {
		if (go.GetComponent<Renderer>() == null) go.AddComponent<SpriteRenderer>();
	}

	static void Fill(Component c, bool asset) {
		string type = c.GetType().Name;
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.IsDefined(typeof(HideInInspector), true) || f.GetValue(c) != null) continue;
			Type et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			string role = type + "." + f.Name;
			string list;
			string[] names = f.FieldType.IsArray && Names.TryGetValue(role, out list) ? list.Split(',') : new[] { f.Name };
			int n = names.Length;
			Array arr = Array.CreateInstance(et, n);
			if (et == typeof(AudioClip)) {
				for (int i = 0; i < n; i++) arr.SetValue(new AudioClip(names[i]), i);
			} else if (et == typeof(GameControl)) {
				if (asset) continue;
				arr.SetValue(Control, 0);
			} else if (et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et)) {
				bool link = f.Name.ToLowerInvariant().EndsWith("link") || PrefabFields.Contains(role);
				for (int i = 0; i < n; i++) {
					if (link) {
						arr.SetValue(Prefab(et, et == typeof(GameObject) ? type + "." + names[i] : et.Name), i);
					} else {
						GameObject go = Child(c.transform, names[i], role, i);
						if (et == typeof(GameObject)) {
							Art(go);
							arr.SetValue(go, i);
						} else {
							arr.SetValue(Make(go, et, role, false), i);
						}
					}
				}
			} else {
				continue;
			}
			f.SetValue(c, f.FieldType.IsArray ? arr : arr.GetValue(0));
		}
	}

	// what each kind of object needs besides its fields
	static void Setup(Component c, string role) {
		GameObject go = c.gameObject;
		if (!NoArt.Any(t => t.IsInstanceOfType(c)) && c.GetType() != typeof(Sprite)) Art(go);
		if (c is GameButton || c is Fruit || c is LevelSelectThume) {
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = c is GameButton ? new Vector2(1.6f, 0.6f) : new Vector2(0.47f, 0.47f);
		}
		if (c is SoundBase) {
			AudioSource src = go.AddComponent<AudioSource>();
			if (c is MusicManage) src.clip = new AudioClip("Music");
		}
		if (c is ScreenAdaptation) {
			Camera cam = go.AddComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 4;
			go.tag = "MainCamera";
			go.transform.localPosition = new Vector3(0, 0, -10);
		}
		FlowAds ads = c as FlowAds;
		if (ads != null) {
			// the icon is its own button: hidden with it until an icon is loaded
			GameObject image = Child(go.transform, "Image", "FlowAds.Image", 0);
			Art(image);
			ads.Image = image;
			ads.ImageButton = (GameButton)Make(image, typeof(GameButton), "FlowAds.ImageButton", false);
		}
		Fonts fonts = c as Fonts;
		if (fonts != null) {
			fonts.fontList = Glyphs();
			fonts.font2List = Glyphs();
			fonts.widthList = new float[FontMode.Length];
			fonts.width2List = new float[FontMode.Length];
		}
		Num num = c as Num;
		if (num != null) {
			num.Britannic = Digits();
			num.Yahoo = Digits();
		}
		GameScoreScript score = c as GameScoreScript;
		if (score != null) {
			score.Name = "Britannic";
			score.wei = 5;
			score.numWidth = 0.2f;
			score.num = (Num)Prefab(typeof(Num), "Num");
			score.Effect_Link = (NumEffect)Prefab(role == "MainPage.ScoreNum" ? typeof(ChangeTweenNum) : typeof(SaleTweenNum),
				role == "MainPage.ScoreNum" ? "ChangeTweenNum" : "SaleTweenNum");
		}
	}

	static GameObject[] Glyphs() {
		return FontMode.Select(ch => Glyph(ch.ToString())).ToArray();
	}

	static GameObject[] Digits() {
		return Enumerable.Range(0, 10).Select(i => Glyph(i.ToString())).ToArray();
	}

	static GameObject Glyph(string name) {
		GameObject go = EngineHost.NewPrefab(name);
		Art(go);
		return go;
	}

	// ---- the player loop ----

	public static bool Tap(string name) {
		GameObject go = Find(name, g => Tappable(g));
		if (go == null) {
			EngineHost.Log("tap " + name + ": nothing is there");
			return false;
		}
		// The press goes straight to the named object, unlike Unity, which sends OnMouseDown and
		// OnMouseUp to whichever collider its raycast from the pointer hits first; so an object
		// covered by another still gets the tap here.
		EngineHost.MouseDown(go);
		EngineHost.Frame();
		EngineHost.MouseUp(go);
		EngineHost.Frame();
		return true;
	}

	public static void Wait(float seconds) {
		EngineHost.Run(seconds);
	}

	public static void Pause() {
		// Only the OnApplicationPause message is sent, and frames still run if Wait or Tap
		// follows, unlike a Unity app in the background, whose Update calls stop until it resumes.
		EngineHost.ApplicationPause(true);
	}

	public static void Resume() {
		EngineHost.ApplicationPause(false);
		EngineHost.Frame();
	}

	// what the native side's UnitySendMessage does: the message reaches the object's scripts, then a frame runs
	public static bool Send(string obj, string method, string arg) {
		GameObject go = Find(obj, g => true);
		if (go == null) {
			EngineHost.Log("send " + obj + ": no such object");
			return false;
		}
		if (arg == null) go.SendMessage(method);
		else go.SendMessage(method, arg);
		EngineHost.Frame();
		return true;
	}

	static bool Tappable(GameObject go) {
		Collider2D c2 = go.GetComponent<Collider2D>();
		Collider c3 = go.GetComponent<Collider>();
		return (c2 != null && c2.enabled) || (c3 != null && c3.enabled);
	}

	static IEnumerable<Transform> All() {
		foreach (GameObject root in EngineHost.SceneRoots.ToList()) {
			if (!root.activeSelf) continue;
			foreach (Transform t in Walk(root.transform)) yield return t;
		}
	}

	static IEnumerable<Transform> Walk(Transform t) {
		yield return t;
		foreach (Transform ch in Children(t)) {
			if (!ch.gameObject.activeSelf) continue;
			foreach (Transform d in Walk(ch)) yield return d;
		}
	}

	static List<Transform> Children(Transform t) {
		List<Transform> list = new List<Transform>();
		foreach (Transform ch in t) list.Add(ch);
		return list;
	}

	static string Plain(string name) {
		return name.Replace("(Clone)", "");
	}

	// the active scene object of that name (or ending in that slash path); the nearest one when several match
	static GameObject Find(string path, Func<GameObject, bool> ok) {
		string[] parts = path.Split('/');
		GameObject best = null;
		foreach (Transform t in All()) {
			if (!ok(t.gameObject)) continue;
			Transform p = t;
			bool match = true;
			for (int i = parts.Length - 1; i >= 0; i--, p = p.parent) {
				if (p == null || (p.name != parts[i] && Plain(p.name) != Plain(parts[i]))) { match = false; break; }
			}
			if (match && (best == null || t.position.z <= best.transform.position.z)) best = t.gameObject;
		}
		return best;
	}

	// ---- show ----

	public static string Show() {
		return Show(null);
	}

	// the active objects in the camera's view (or the one named and what is under it) as an indented tree
	public static string Show(string name) {
		view = Camera.main;
		StringBuilder sb = new StringBuilder();
		List<Transform> roots;
		if (name == null) {
			roots = EngineHost.SceneRoots.Where(g => g.activeSelf).Select(g => g.transform).ToList();
		} else {
			GameObject go = Find(name, g => true);
			if (go == null) return name + ": no such object\n";
			roots = new List<Transform> { go.transform };
		}
		foreach (Transform t in Ordered(roots)) Node(t, 0, sb, name != null);
		return sb.ToString();
	}

	static IEnumerable<Transform> Ordered(IEnumerable<Transform> list) {
		return list.OrderByDescending(t => Mathf.Round(t.position.y * 100)).ThenBy(t => Mathf.Round(t.position.x * 100));
	}

	static Camera view;

	static bool InView(Transform t) {
		float h = view != null ? view.orthographicSize : 4f;
		float a = view != null && view.aspect > 0 ? view.aspect : (float)Screen.width / Screen.height;
		Vector3 c = view != null ? view.transform.position : Vector3.zero;
		return Mathf.Abs(t.position.x - c.x) <= h * a + 0.01f && Mathf.Abs(t.position.y - c.y) <= h + 0.01f;
	}

	// an object shows when it, or something under it, is in view and has art or takes taps
	static bool Visible(Transform t) {
		if (!t.gameObject.activeSelf) return false;
		if (InView(t) && ((t.GetComponent<Renderer>() != null && t.GetComponent<Renderer>().enabled) || Tappable(t.gameObject))) return true;
		return Children(t).Any(Visible);
	}

	static void Node(Transform t, int depth, StringBuilder sb, bool force) {
		if (!force && !Visible(t)) return;
		Vector3 p = t.position;
		sb.Append(new string(' ', depth * 2)).Append(t.name)
			.Append(" (").Append(Mathf.RoundToInt(CoordinateSystem.UnityXToFlashX(p.x * 100)))
			.Append(",").Append(Mathf.RoundToInt(CoordinateSystem.UnityYToFlashY(p.y * 100))).Append(")");
		List<Transform> kids = Children(t);
		bool leaf = Describe(t, sb);
		foreach (Transform ch in kids) {
			if (!leaf && ch.gameObject.activeSelf && (ch.GetComponent<GameFonts>() != null || ch.GetComponent<Fonts>() != null)) {
				string txt = Text(ch);
				if (txt.Length > 0) sb.Append(" \"").Append(txt).Append("\"");
			}
		}
		sb.Append("\n");
		if (leaf) return;
		List<Transform> road = kids.Where(ch => IsRoadPoint(ch) && Visible(ch)).ToList();
		if (road.Count > 0) {
			sb.Append(new string(' ', depth * 2 + 2)).Append("road points: ").Append(road.Count)
				.Append(" (").Append(road.Count(ch => View(ch) == "Open")).Append(" open)\n");
		}
		foreach (Transform ch in Ordered(kids)) {
			if (ch.GetComponent<GameFonts>() != null || ch.GetComponent<Fonts>() != null || IsRoadPoint(ch)) continue;
			Node(ch, depth + 1, sb, false);
		}
	}

	static bool IsRoadPoint(Transform t) {
		SelectPointBase p = t.GetComponent<SelectPointBase>();
		return p != null && !(p is LevelSelectThume);
	}

	// the name of the shown view of an object's MultipleView
	static string View(Transform t) {
		SelectPointBase p = t.GetComponent<SelectPointBase>();
		MultipleView mv = p != null ? p.BackGrooud_Obj : t.GetComponent<MultipleView>();
		if (mv == null) return "";
		foreach (GameObject v in mv.Views) if (v.activeSelf) return v.name;
		return "";
	}

	// adds what the object shows; true when its children are read into that and not listed
	static bool Describe(Transform t, StringBuilder sb) {
		if (t.GetComponent<PageInterface>() != null) sb.Append(" page");
		if (t.GetComponent<WindowsBase>() != null) sb.Append(" window");
		if (t.GetComponent<GameButton>() != null) sb.Append(Tappable(t.gameObject) ? " button" : " button (off)");
		Fruit fruit = t.GetComponent<Fruit>();
		if (fruit != null) {
			sb.Append(" fruit ").Append(fruit.type);
			if (fruit.Selected != null && fruit.Selected.activeSelf) sb.Append(" selected");
			return true;
		}
		LevelSelectThume thume = t.GetComponent<LevelSelectThume>();
		if (thume != null) {
			sb.Append(" level ").Append(Number(thume.LevelNum.transform)).Append(" ").Append(View(t).ToLowerInvariant())
				.Append(", stars ").Append(thume.Stars.Count(g => g.activeSelf));
			return true;
		}
		if (t.GetComponent<MultipleView>() != null) {
			sb.Append(" ").Append(View(t));
			return true;
		}
		if (t.GetComponent<GameScoreScript>() != null) {
			sb.Append(" number ").Append(Number(t));
			return true;
		}
		if (t.GetComponent<GameFonts>() != null || t.GetComponent<Fonts>() != null) {
			sb.Append(" \"").Append(Text(t)).Append("\"");
			return true;
		}
		return false;
	}

	// the digits of a GameScoreScript: in each digit slot, the glyph that is not parked out of view
	static string Number(Transform t) {
		List<KeyValuePair<float, string>> digits = new List<KeyValuePair<float, string>>();
		foreach (Transform slot in Children(t)) {
			if (slot.GetComponent<Num>() == null || !slot.gameObject.activeSelf) continue;
			foreach (Transform g in Children(slot)) {
				if (g.gameObject.activeSelf && InView(g)) digits.Add(new KeyValuePair<float, string>(g.position.x, Plain(g.name)));
			}
		}
		return string.Concat(digits.OrderBy(d => d.Key).Select(d => d.Value));
	}

	// the text of a GameFonts/Fonts: the glyph names in reading order, rows separated by " / "
	static string Text(Transform t) {
		List<Transform> glyphs = Walk(t).Where(g => Children(g).Count == 0 && g.GetComponent<Renderer>() != null && InView(g)).ToList();
		var rows = glyphs.GroupBy(g => Mathf.Round(g.position.y * 20)).OrderByDescending(r => r.Key)
			.Select(r => string.Concat(r.OrderBy(g => g.position.x).Select(g => Plain(g.name))).Trim());
		return string.Join(" / ", rows);
	}
}
