// Stand-in for Unity's engine (GameObject, Component, Behaviour, MonoBehaviour): a plain headless engine for running the game's scripts here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool asset;
		Transform _transform;

		/// <summary>
		/// Any string can be assigned here and no check is made, whereas Unity throws when the tag
		/// is not defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
			Engine.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy {
			get {
				if (destroyed || !activeSelfField) return false;
				Transform p = _transform.parentField;
				return p == null ? !asset : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (activeSelfField == value) return;
			activeSelfField = value;
			Engine.Sync(this);
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Sync(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Engine.Call(mb, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver) EngineHost.Log("SendMessage " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// Find: an active object of the scene by name, or by a slash path of names.
		public static GameObject Find(string name) {
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.LiveObjects()) {
				GameObject at = go;
				int i = path.Length - 1;
				while (i >= 0 && at != null && at.name == path[i]) {
					at = at._transform.parentField == null ? null : at._transform.parentField.gameObject;
					i--;
				}
				if (i < 0 && (!name.StartsWith("/") || at == null)) return go;
			}
			return null;
		}
	}

	public class Component : Object {
		internal GameObject gameObjectField;

		public GameObject gameObject {
			get { return gameObjectField; }
			internal set { gameObjectField = value; }
		}
		public Transform transform { get { return gameObjectField.transform; } }
		public override string name {
			get { return gameObjectField.name; }
			set { gameObjectField.name = value; }
		}
		public string tag {
			get { return gameObjectField.tag; }
			set { gameObjectField.tag = value; }
		}

		// Engine components copy their state into a clone here (Instantiate).
		internal virtual void CopyFrom(Component src, Dictionary<Object, Object> map) { }

		public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }

		public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectField.SendMessage(methodName, value); }

		public Renderer renderer { get { return gameObjectField.renderer; } }
		public AudioSource audio { get { return gameObjectField.audio; } }
	}

	public class Behaviour : Component {
		internal bool enabledField = true;

		public bool enabled {
			get { return enabledField; }
			set {
				if (enabledField == value) return;
				enabledField = value;
				if (this is MonoBehaviour) Engine.Sync(gameObjectField);
			}
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { enabledField = ((Behaviour)src).enabledField; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, isOn, wasLive;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			IEnumerator routine = Engine.Invoke(this, methodName, value, out bool found) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.name == methodName) c.done = true;
		}
		public void StopAllCoroutines() {
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
		}
	}
}
