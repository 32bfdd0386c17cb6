// Stand-in for the Unity engine's player loop (the engine itself is not rebuilt): a frame driver
// that the host calls (Engine is not a Unity API), simulated Time, Input set by the host, Screen,
// coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Pending {
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static float fixedTime;
		public static bool loaded;

		internal static void AddRoot(GameObject go) {
			if (!roots.Contains(go)) roots.Add(go);
		}

		/// <summary>Takes an object out of the scene, as a prefab asset that Instantiate copies.</summary>
		public static GameObject MakeAsset(GameObject go) {
			go.isAsset = true;
			roots.Remove(go);
			return go;
		}

		/// <summary>Finds an object by name or path, an active one first, else an inactive one.</summary>
		public static GameObject FindAny(string name) {
			return GameObject.Find(name) ?? All().FirstOrDefault(go => go.transform.Named(name));
		}

		internal static IEnumerable<GameObject> All() {
			foreach (GameObject root in roots.ToList()) {
				foreach (GameObject go in Tree(root)) yield return go;
			}
		}
		static IEnumerable<GameObject> Tree(GameObject go) {
			yield return go;
			foreach (Transform child in go.transform) {
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
			}
		}

		// The enabled scripts of the active objects from go down, in hierarchy order.
		internal static List<MonoBehaviour> Behaviours(GameObject go) {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Collect(go, list);
			return list;
		}
		static void Collect(GameObject go, List<MonoBehaviour> list) {
			if (!go.active) return;
			foreach (Component c in go.components.ToList()) {
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) list.Add((MonoBehaviour)c);
			}
			foreach (Transform child in go.transform) Collect(child.gameObject, list);
		}
		static List<MonoBehaviour> Running() {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToList()) Collect(root, list);
			return list;
		}
		static bool Live(MonoBehaviour mb) { return mb.enabled && mb.gameObject.activeInHierarchy; }

		/// <summary>Calls method on mb if it has one: with value when it takes a parameter, else without.</summary>
		internal static bool Call(MonoBehaviour mb, string method, object value) {
			MethodInfo m = null;
			for (Type t = mb.GetType(); t != null && m == null; t = t.BaseType) {
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == method && x.GetParameters().Length <= 1)
					.OrderBy(x => value == null ? x.GetParameters().Length : -x.GetParameters().Length).FirstOrDefault();
			}
			if (m == null) return false;
			object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
			if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			return true;
		}

		/// <summary>Wakes the scene's active scripts, as Unity does when it loads a scene.</summary>
		public static void Load() {
			loaded = true;
			foreach (MonoBehaviour mb in Running()) {
				if (Live(mb)) mb.Wake();
			}
		}

		/// <summary>Runs one frame of 1/60 s: Start, FixedUpdate steps of 0.02 s, Update, Invoke and coroutines, LateUpdate.</summary>
		public static void Frame() {
			float dt = 1f / 60f;
			Time.time += dt;
			foreach (MonoBehaviour mb in Running()) {
				if (!mb.started && Live(mb)) {
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedTime + Time.fixedDeltaTime <= Time.time) {
				fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Running()) {
					if (mb.started && Live(mb)) Call(mb, "FixedUpdate", null);
				}
			}
			Time.deltaTime = dt;
			foreach (MonoBehaviour mb in Running()) {
				if (mb.started && Live(mb)) Call(mb, "Update", null);
			}
			foreach (Pending p in invokes.Where(p => p.at <= Time.time).ToList()) {
				invokes.Remove(p);
				Call(p.owner, p.method, null);
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.Ready()) c.Step();
			}
			foreach (MonoBehaviour mb in Running()) {
				if (mb.started && Live(mb)) Call(mb, "LateUpdate", null);
			}
		}

		/// <summary>Runs OnGUI once on every running script.</summary>
		public static void Gui() {
			foreach (MonoBehaviour mb in Running()) {
				if (Live(mb)) Call(mb, "OnGUI", null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine };
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void Finish(Coroutine c) { coroutines.Remove(c); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal bool done;
		float resumeAt;
		Coroutine inner;

		internal bool Ready() { return Time.time >= resumeAt && (inner == null || inner.done); }

		internal void Step() {
			inner = null;
			if (!routine.MoveNext()) {
				done = true;
				Engine.Finish(this);
				return;
			}
			object y = routine.Current;
			resumeAt = Time.time + (y is WaitForSeconds ? ((WaitForSeconds)y).seconds : 0.001f);
			if (y is Coroutine) inner = (Coroutine)y;
			else if (y is IEnumerator) inner = Engine.StartCoroutine(null, (IEnumerator)y);
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 1f / 60f;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 320;
		public static int sleepTimeout;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape }

	/// <summary>The host sets the fields for one frame: touches, the mouse and the key pressed.</summary>
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseHeld, mouseUp;
		public static KeyCode keyDown;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
		public static float GetAxis(string axis) { return 0f; }
	}
}
