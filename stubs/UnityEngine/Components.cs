// Stand-in for Unity's engine (renderers, materials, textures, colliders, Physics2D, camera, audio): headless, state only.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		Material[] shared = { new Material("Default") };
		bool instanced;

		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public Material sharedMaterial {
			get { return shared.Length > 0 ? shared[0] : null; }
			set { shared = new Material[] { value }; instanced = false; }
		}
		public Material[] sharedMaterials {
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); instanced = false; }
		}
		// material / materials: this renderer's own copies, made on first use as Unity does.
		public Material material {
			get { return materials.Length > 0 ? shared[0] : null; }
			set { shared = new Material[] { value }; instanced = true; }
		}
		public Material[] materials {
			get {
				if (!instanced) {
					shared = Array.ConvertAll(shared, m => m == null ? null : new Material(m));
					instanced = true;
				}
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); instanced = true; }
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) {
			Renderer r = (Renderer)src;
			shared = (Material[])r.shared.Clone();
			enabled = r.enabled;
			sortingLayerName = r.sortingLayerName;
			sortingOrder = r.sortingOrder;
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
		public Sprite sprite;

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) {
			base.CopyFrom(src, map);
			color = ((SpriteRenderer)src).color;
			sprite = ((SpriteRenderer)src).sprite;
		}
	}

	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;

		public Material(string contents) { shader = new Shader { name = contents }; }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		public Color color {
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}
		public bool HasProperty(string propertyName) { return propertyName == "_Color" || propertyName == "_MainTex" || colors.ContainsKey(propertyName); }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
		public bool SetPass(int pass) { return true; }
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
		// LoadImage: reads the size off a PNG header (the picture itself is not decoded).
		public bool LoadImage(byte[] data) {
			byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (data == null || data.Length < 24) return false;
			for (int i = 0; i < 8; i++) if (data[i] != sig[i]) return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
		public void Apply() { }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		public Vector2 center;
		public Vector2 offset {
			get { return center; }
			set { center = value; }
		}
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) {
			base.CopyFrom(src, map);
			size = ((BoxCollider2D)src).size;
			center = ((BoxCollider2D)src).center;
		}
		internal bool OverlapPoint(Vector2 p) {
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + new Vector3(center.x * s.x, center.y * s.y, 0);
			return Mathf.Abs(p.x - c.x) <= size.x / 2 * Mathf.Abs(s.x) && Mathf.Abs(p.y - c.y) <= size.y / 2 * Mathf.Abs(s.y);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { enabled = ((Collider)src).enabled; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		// Raycast: the point test at origin (what a zero direction asks for): the enabled BoxCollider2D of an active
		// scene object under that point, nearest the camera (least z), the latest made among equals.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity) {
			RaycastHit2D hit = new RaycastHit2D();
			foreach (GameObject go in Engine.LiveObjects())
				foreach (Component c in go.components)
					if (c is BoxCollider2D box && box.enabled && box.OverlapPoint(origin)
						&& (hit.collider == null || go.transform.position.z <= hit.collider.transform.position.z)) {
						hit.collider = box;
						hit.point = origin;
					}
			return hit;
		}
	}

	public class Camera : Behaviour {
		float? _aspect;

		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor = Color.black;

		public float aspect {
			get { return _aspect ?? (float)Screen.width / Screen.height; }
			set { _aspect = value; }
		}
		public void ResetAspect() { _aspect = null; }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		// main: the enabled camera of an active scene object tagged MainCamera, else the first enabled camera.
		public static Camera main {
			get {
				Camera first = null;
				foreach (GameObject go in Engine.LiveObjects())
					foreach (Component c in go.components)
						if (c is Camera cam && cam.enabled) {
							if (go.tag == "MainCamera") return cam;
							if (first == null) first = cam;
						}
				return first;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// Orthographic projection, the camera unrotated.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) {
			Camera s = (Camera)src;
			base.CopyFrom(src, map);
			_aspect = s._aspect;
			orthographic = s.orthographic;
			orthographicSize = s.orthographicSize;
			nearClipPlane = s.nearClipPlane;
			farClipPlane = s.farClipPlane;
			depth = s.depth;
			backgroundColor = s.backgroundColor;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		// Records: every PlayOneShot, "CLIPNAME" or "CLIPNAME (muted)".
		public static List<string> Records = new List<string>();

		public AudioClip clip;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
			string clipName = clip == null ? "" : clip.name;
			Records.Add(mute ? clipName + " (muted)" : clipName);
			if (!mute) EngineHost.Log("sound: " + clipName);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) {
			AudioSource s = (AudioSource)src;
			base.CopyFrom(src, map);
			clip = s.clip;
			mute = s.mute;
			loop = s.loop;
			playOnAwake = s.playOnAwake;
			volume = s.volume;
		}
	}
}
