// Stand-in for the Unity engine's scene objects (the engine itself is not rebuilt): GameObject,
// Component, MonoBehaviour and Transform, with messages, Find, and Instantiate cloning a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Imitates Unity's scene objects in memory: game objects own their components, transforms
	/// chain local position, rotation and scale up through their parents, and Instantiate copies a
	/// whole hierarchy and points the copied references at the copies. Awake and OnEnable run only
	/// while the engine is loaded and the object is active in the hierarchy.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		string mName;
		public virtual string name { get { return mName; } set { mName = value; } }

		public static Object Instantiate(Object original) {
			if (original is Component) {
				Component c = (Component)original;
				GameObject clone = (GameObject)Instantiate(c.gameObject);
				return clone.components[c.gameObject.components.IndexOf(c)];
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject go = GameObject.CloneTree((GameObject)original, map);
			go.name = original.name + "(Clone)";
			foreach (Object o in map.Values) {
				if (o is Component) Remap((Component)o, map);
			}
			Engine.AddRoot(go);
			go.Wake();
			return go;
		}

		/// <summary>
		/// Only a GameObject is handled: a Component passed here is left in place, unlike Unity,
		/// which removes it. The object is detached at once and gets no OnDisable or OnDestroy,
		/// while Unity waits until the end of the frame and sends OnDestroy.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go == null) return;
			go.active = false;
			go.transform.SetParentRaw(null);
			Engine.roots.Remove(go);
		}

		// Points the clone's fields that refer into the original hierarchy at the cloned objects.
		static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					if (v is Object && map.ContainsKey((Object)v)) {
						f.SetValue(c, map[(Object)v]);
					} else if (v is Object[]) {
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) {
							Object e = (Object)a.GetValue(i);
							if (e != null && map.ContainsKey(e)) a.SetValue(map[e], i);
						}
						f.SetValue(c, a);
					}
				}
			}
		}

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isAsset;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.AddRoot(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				if (!active || isAsset) return false;
				return transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy;
			}
		}

		/// <summary>
		/// Turning an object off sends no OnDisable in this stub, unlike Unity, which sends it to
		/// the enabled scripts that the object reaches.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
			if (value) Wake();
		}

		// Calls Awake and OnEnable on the scripts that this activation reaches, once the scene runs.
		internal void Wake() {
			if (!Engine.loaded || !activeInHierarchy) return;
			foreach (MonoBehaviour mb in Engine.Behaviours(this)) mb.Wake();
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() {
			T c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform child in transform) {
				c = child.gameObject.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && Engine.loaded && activeInHierarchy) ((MonoBehaviour)c).Wake();
			return c;
		}

		// A name finds an active object anywhere; a path with '/' goes down from a root.
		public static GameObject Find(string name) {
			return Engine.All().FirstOrDefault(go => go.activeInHierarchy && go.transform.Named(name));
		}

		/// <summary>
		/// options is ignored here and below, so a message that no script receives gives no error,
		/// unlike Unity with RequireReceiver, which logs one.
		/// </summary>
		public void SendMessage(string method, object value, SendMessageOptions options) {
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>()) Engine.Call(mb, method, value);
		}

		public void BroadcastMessage(string method, SendMessageOptions options) { BroadcastMessage(method, null, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) {
			foreach (MonoBehaviour mb in Engine.Behaviours(this)) Engine.Call(mb, method, value);
		}

		internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name);
			Engine.roots.Remove(go);
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component copy = (Component)c.ShallowCopy();
				copy.gameObject = go;
				if (copy is MonoBehaviour) ((MonoBehaviour)copy).ResetLife();
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform) {
				CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
			}
			return go;
		}
	}

	public class Component : Object {
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public void BroadcastMessage(string method, SendMessageOptions options) { owner.BroadcastMessage(method, options); }
		public void BroadcastMessage(string method, object value, SendMessageOptions options) { owner.BroadcastMessage(method, value, options); }
	}

	public class Behaviour : Component {
		bool mEnabled = true;
		public bool enabled {
			get { return mEnabled; }
			// Setting enabled to false sends no OnDisable here, unlike Unity.
			set {
				bool wake = value && !mEnabled;
				mEnabled = value;
				if (wake && this is MonoBehaviour && Engine.loaded && gameObject.activeInHierarchy) ((MonoBehaviour)this).Wake();
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal void ResetLife() { awoken = false; started = false; }

		internal void Wake() {
			if (!awoken) {
				awoken = true;
				Engine.Call(this, "Awake", null);
			}
			if (enabled) Engine.Call(this, "OnEnable", null);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Pending { owner = this, method = method, at = Time.time + time }); }
		public void CancelInvoke(string method) { Engine.invokes.RemoveAll(p => p.owner == this && p.method == method); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(p => p.owner == this); }
	}

	public class Transform : Component, IEnumerable {
		Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return mParent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				gameObject.Wake();
			}
		}

		internal void SetParentRaw(Transform value) {
			if (mParent != null) mParent.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			mParent = value;
			if (value != null) value.children.Add(this);
			else Engine.AddRoot(gameObject);
		}

		internal string path { get { return (mParent == null ? "" : mParent.path) + "/" + name; } }
		internal bool Named(string nameOrPath) { return name == nameOrPath || path.EndsWith("/" + nameOrPath); }
		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

		public Vector3 position {
			get { return TransformPoint(Vector3.zero); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return mParent == null ? local : mParent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			if (mParent != null) p = mParent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
