// Stand-in for Unity's engine (Transform): position, a turn about z and scale in a parent hierarchy, as Unity composes them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();
		// the local turn about z, in degrees (the game sets eulerAngles (0, 0, z) only)
		internal float angle;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position {
			get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
			set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}
		internal float worldAngle {
			get { return parentField == null ? angle : parentField.worldAngle + angle; }
		}
		public Vector3 eulerAngles {
			get { return new Vector3(0, 0, Mathf.Repeat(worldAngle, 360)); }
			// Only value.z is used and x and y are ignored, unlike Unity, which applies all three
			// Euler angles.
			set { angle = parentField == null ? value.z : value.z - parentField.worldAngle; }
		}
		public Vector3 lossyScale {
			get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = localPosition + Turn(Vector3.Scale(localScale, p), angle);
			return parentField == null ? v : parentField.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 v = parentField == null ? p : parentField.InverseTransformPoint(p);
			return Divide(Turn(v - localPosition, -angle), localScale);
		}
		static Vector3 Turn(Vector3 v, float degrees) {
			float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
		static Vector3 Divide(Vector3 v, Vector3 s) {
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public Transform parent {
			get { return parentField; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform parent, bool worldPositionStays = true) {
			Vector3 pos = position, scale = lossyScale;
			float turn = worldAngle;
			if (parentField == null) Engine.roots.Remove(gameObject);
			else parentField.children.Remove(this);
			parentField = parent;
			if (parent == null) Engine.roots.Add(gameObject);
			else parent.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				eulerAngles = new Vector3(0, 0, turn);
				localScale = parent == null ? scale : Divide(scale, parent.lossyScale);
			}
			Engine.Sync(gameObject);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
