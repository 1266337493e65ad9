// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): a device stand-in. Each Call is printed
// as `android: METHOD "arg1" "arg2"...` (a NUL shown as \0); nothing answers.

namespace UnityEngine {
	public class AndroidJavaObject {
		public void Call(string methodName, params object[] args) {
			string line = "android: " + methodName;
			foreach (object a in args ?? new object[0]) line += " \"" + (a + "").Replace("\0", "\\0") + "\"";
			EngineHost.Log(line);
		}

		// GetStatic: "currentActivity" (or any other object field) is the device stand-in; other kinds answer nothing.
		public T GetStatic<T>(string fieldName) {
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { }
	}
}
