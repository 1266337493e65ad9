// Stand-in for Unity's engine (UnityEngine.Object, attributes, yield instructions): a plain headless engine for running the game's scripts here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum HideFlags { HideAndDontSave = 13 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string name;
		internal bool done;
		internal object current;
		internal int yieldFrame;
		internal double waitUntil;
	}

	public class Object {
		internal bool destroyed;
		string _name = "";

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}
		public HideFlags hideFlags;

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed;
			bool bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }

		public static void Destroy(Object obj, float t = 0f) { Engine.QueueDestroy(obj, t); }
	}

	// Instantiate: clones the original's whole GameObject hierarchy, copies serialized fields and remaps references into it.
	static class Cloner {
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
			GameObject src = original is GameObject g ? g : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			// The rotation's value is not used: with a rotation the clone's angle is set to 0, and
			// without one it takes the source's world angle, whereas Unity turns the clone to the
			// given rotation.
			root.transform.angle = rotation.HasValue ? 0 : src.transform.worldAngle;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c) CopyComponent(c, (Component)pair.Value, map);
			Engine.Sync(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name);
			go.activeSelfField = src.activeSelf;
			go.tag = src.tag;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.angle = src.transform.angle;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				// iTween components are left out of the clone, whereas Unity's Instantiate copies
				// every component of the hierarchy.
				if (c is Transform || c is iTween) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) {
				GameObject cc = CloneTree(child.gameObject, map);
				Engine.roots.Remove(cc);
				cc.transform.parentField = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map) {
			if (src is Transform) return;
			if (!(src is MonoBehaviour)) {
				dst.CopyFrom(src, map);
				return;
			}
			((MonoBehaviour)dst).enabledField = ((MonoBehaviour)src).enabledField;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					// Only plain types and one-dimensional arrays of them pass this check, so
					// List<T> fields and custom serializable classes keep their default values in
					// the clone, whereas Unity's Instantiate copies them.
					if (!Serializable(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}

		static bool Plain(Type t) {
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t);
		}

		static bool Serializable(Type t) {
			if (t.IsArray) return t.GetArrayRank() == 1 && Plain(t.GetElementType());
			return Plain(t);
		}

		internal static object CopyValue(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (v is Array a) {
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			return v;
		}
	}
}
