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

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) {
			base.CopyFrom(src, map);
			color = ((SpriteRenderer)src).color;
		}
	}

	public class Shader : Object {
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material(string contents) { shader = new Shader { name = contents }; }
		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}

		public Color color {
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}
		/// <summary>
		/// _Color and _MainTex count as present whatever the shader is, unlike Unity, where
		/// HasProperty asks the material's shader.
		/// </summary>
		public bool HasProperty(string propertyName) { return propertyName == "_Color" || propertyName == "_MainTex" || colors.ContainsKey(propertyName); }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
		/// <summary>
		/// Nothing is drawn and the answer is always true, unlike Unity, which sets the pass up for
		/// drawing and can return false.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) {
			base.CopyFrom(src, map);
			size = ((BoxCollider2D)src).size;
		}
		internal bool OverlapPoint(Vector2 p) {
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position;
			return Mathf.Abs(p.x - c.x) <= size.x / 2 * Mathf.Abs(s.x) && Mathf.Abs(p.y - c.y) <= size.y / 2 * Mathf.Abs(s.y);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { enabled = ((Collider)src).enabled; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		// Raycast: the point test at origin (what a zero direction asks for): the enabled BoxCollider2D of an active
		// scene object under that point, nearest the camera (least z), the latest made among equals.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			// The direction argument is never read here, unlike Unity, which casts the ray along
			// it.
			RaycastHit2D hit = new RaycastHit2D();
			foreach (GameObject go in Engine.LiveObjects())
				foreach (Component c in go.components)
					if (c is BoxCollider2D box && box.enabled && box.OverlapPoint(origin)
						&& (hit.collider == null || go.transform.position.z <= hit.collider.transform.position.z)) {
						hit.collider = box;
					}
			return hit;
		}
	}

	public class Camera : Behaviour {
		float? _aspect;

		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		public float aspect {
			get { return _aspect ?? (float)Screen.width / Screen.height; }
			set { _aspect = value; }
		}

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
				// Unity returns null in this case rather than an untagged camera.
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
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;

		/// <summary>
		/// Play and Stop do nothing here, unlike Unity, which starts and stops the clip; only
		/// PlayOneShot leaves a trace, as a log line.
		/// </summary>
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
			string clipName = clip == null ? "" : clip.name;
			if (!mute) EngineHost.Log("sound: " + clipName);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) {
			AudioSource s = (AudioSource)src;
			base.CopyFrom(src, map);
			clip = s.clip;
			mute = s.mute;
		}
	}
}
