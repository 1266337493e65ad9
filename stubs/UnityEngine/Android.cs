// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): a device stand-in. Each Call is printed and
// recorded as `android: METHOD "arg1" "arg2"...` (a NUL shown as \0); nothing answers.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		public static List<string> Calls = new List<string>();
		internal string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args) {
			string line = "android: " + methodName;
			foreach (object a in args ?? new object[0]) line += " \"" + (a + "").Replace("\0", "\\0") + "\"";
			Calls.Add(line);
			EngineHost.Log(line);
		}
		public T Call<T>(string methodName, params object[] args) {
			Call(methodName, args);
			return default(T);
		}
		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }

		// GetStatic: "currentActivity" (or any other object field) is the device stand-in; other kinds answer nothing.
		public T GetStatic<T>(string fieldName) {
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
			return default(T);
		}
		public T Get<T>(string fieldName) { return GetStatic<T>(fieldName); }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
