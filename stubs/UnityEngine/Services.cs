// Stand-in for the Unity engine's services (the engine itself is not rebuilt): PlayerPrefs in
// memory, Debug and Application printing, immediate-mode GUI run by the host's gui command, WWW
// reading files under a www folder, and the Android Java bridge printing each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class PlayerPrefs {
		/// <summary>The device's storage; the host lists it.</summary>
		public static SortedDictionary<string, object> entries = new SortedDictionary<string, object>();

		public static int GetInt(string key, int defaultValue) { return entries.ContainsKey(key) ? (int)entries[key] : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return entries.ContainsKey(key) ? (float)entries[key] : defaultValue; }
		public static void SetInt(string key, int value) { entries[key] = value; }
		public static void SetFloat(string key, float value) { entries[key] = value; }
		public static bool HasKey(string key) { return entries.ContainsKey(key); }
		public static void Save() { }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public enum RuntimePlatform { Android, OSXEditor }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>Set by Quit; the host ends when it is.</summary>
		public static bool quitRequested;

		public static void OpenURL(string url) { Console.WriteLine("[app] OpenURL " + url); }
		public static void Quit() {
			Console.WriteLine("[app] Quit");
			quitRequested = true;
		}
	}

	public class GUIStyle { }

	public static class GUI {
		public static void Label(Rect position, string text) { Console.WriteLine("[gui] label \"{0}\" at {1}", text, position); }
	}

	public class GUILayoutOption {
		internal float height;
	}

	public static class GUILayout {
		/// <summary>The caption of the button that the host's gui command presses in this pass.</summary>
		public static string pressed;

		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }
		public static bool Button(string text, params GUILayoutOption[] options) {
			Console.WriteLine("[gui] button \"{0}\"", text);
			return text == pressed;
		}
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
	}

	/// <summary>Reads url's host and path from the www folder beside this assembly, or WWW_ROOT.</summary>
	public class WWW {
		public string url, error, text;
		public byte[] bytes;
		public bool isDone = true;

		public WWW(string url) {
			this.url = url;
			Uri uri = new Uri(url);
			string root = Environment.GetEnvironmentVariable("WWW_ROOT");
			if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetDirectoryName(typeof(WWW).Assembly.Location), "www");
			string file = Path.Combine(root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/')));
			if (File.Exists(file)) {
				bytes = File.ReadAllBytes(file);
				text = System.Text.Encoding.UTF8.GetString(bytes);
			} else {
				error = "404 Not Found";
				text = string.Empty;
			}
		}

		public Texture2D texture {
			get {
				Texture2D t = new Texture2D(2, 2);
				if (bytes != null) t.LoadImage(bytes);
				return t;
			}
		}
	}

	/// <summary>The device's Java side: each call prints the class, the method and its arguments.</summary>
	public class AndroidJavaObject {
		protected string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		void Print(string method, object[] args) {
			Console.WriteLine("[android] {0}.{1}({2})", className, method, string.Join(", ", args.Select(a => Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))));
		}

		public void Call(string method, params object[] args) { Print(method, args); }
		public T CallStatic<T>(string method, params object[] args) {
			Print(method, args);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class ResourceRequest { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
