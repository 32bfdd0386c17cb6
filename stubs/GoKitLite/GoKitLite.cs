// Stand-in for the GoKitLite tween library: tweens of position, rotation, scale and custom actions,
// run frame by frame from an object made on first use, with plain easing curves.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31.GoKitLite {

	public class GoKitLite : MonoBehaviour {
		static GoKitLite mInstance;
		List<Tween> tweens = new List<Tween>();
		int lastId;

		public static GoKitLite instance {
			get {
				if (mInstance == null) mInstance = new GameObject("GoKitLite").AddComponent<GoKitLite>();
				return mInstance;
			}
		}

		public class Tween {
			internal enum Kind { Position, LocalPosition, Rotation, Scale, Action }
			internal GoKitLite owner;
			internal int id;
			internal Kind kind;
			internal Transform transform;
			internal float duration, delay, elapsed;
			internal bool isRelative, started;
			internal Vector3 start, target;
			internal Quaternion startRotation;
			internal Func<float, float> ease;
			internal Action<Transform, float> action;
			internal Action<Transform> onComplete;
			internal Tween nextTween;

			public int getId() { return id; }

			public Tween setCompletionHandler(Action<Transform> handler) {
				onComplete = handler;
				return this;
			}

			/// <summary>A tween of the same kind on the same transform that starts when this one ends.</summary>
			public Tween next(float duration, Vector3 target, float delay, Func<float, float> ease, bool isRelative = false) {
				nextTween = owner.Make(kind, transform, duration, target, delay, ease, isRelative, false);
				return nextTween;
			}

			Vector3 Current() {
				switch (kind) {
				case Kind.Position: return transform.position;
				case Kind.LocalPosition: return transform.localPosition;
				case Kind.Scale: return transform.localScale;
				}
				return Vector3.zero;
			}

			internal void Apply(float t) {
				if (!started) {
					started = true;
					start = Current();
					startRotation = transform.rotation;
					if (isRelative) target += start;
				}
				float e = ease(t);
				switch (kind) {
				case Kind.Position: transform.position = Vector3.LerpUnclamped(start, target, e); break;
				case Kind.LocalPosition: transform.localPosition = Vector3.LerpUnclamped(start, target, e); break;
				case Kind.Scale: transform.localScale = Vector3.LerpUnclamped(start, target, e); break;
				case Kind.Rotation: transform.rotation = Quaternion.Slerp(startRotation, Quaternion.Euler(target), e); break;
				case Kind.Action: action(transform, e); break;
				}
			}
		}

		Tween Make(Tween.Kind kind, Transform trans, float duration, Vector3 target, float delay, Func<float, float> ease, bool isRelative, bool run) {
			Tween t = new Tween { owner = this, id = ++lastId, kind = kind, transform = trans, duration = duration, target = target, delay = delay, ease = ease, isRelative = isRelative };
			if (run) tweens.Add(t);
			return t;
		}

		public Tween positionTo(Transform trans, float duration, Vector3 target, float delay, Func<float, float> ease, bool isRelative = false) {
			return Make(Tween.Kind.Position, trans, duration, target, delay, ease, isRelative, true);
		}
		public Tween localPositionTo(Transform trans, float duration, Vector3 target, float delay, Func<float, float> ease, bool isRelative = false) {
			return Make(Tween.Kind.LocalPosition, trans, duration, target, delay, ease, isRelative, true);
		}
		public Tween rotationTo(Transform trans, float duration, Vector3 target, float delay, Func<float, float> ease, bool isRelative = false) {
			return Make(Tween.Kind.Rotation, trans, duration, target, delay, ease, isRelative, true);
		}
		public Tween scaleTo(Transform trans, float duration, Vector3 target, float delay, Func<float, float> ease, bool isRelative = false) {
			return Make(Tween.Kind.Scale, trans, duration, target, delay, ease, isRelative, true);
		}
		public Tween customAction(Transform trans, float duration, Action<Transform, float> action, float delay, Func<float, float> ease) {
			Tween t = Make(Tween.Kind.Action, trans, duration, Vector3.zero, delay, ease, false, true);
			t.action = action;
			return t;
		}

		public bool isTweenActive(int id) { return tweens.Any(t => t.id == id); }

		/// <summary>Stops a running tween; with bringToCompletion it jumps to the end and completes.</summary>
		public bool stopTween(int id, bool bringToCompletion) {
			Tween t = tweens.FirstOrDefault(x => x.id == id);
			if (t == null) return false;
			tweens.Remove(t);
			if (bringToCompletion) Complete(t);
			return true;
		}

		void Complete(Tween t) {
			t.Apply(1f);
			if (t.onComplete != null) t.onComplete(t.transform);
			if (t.nextTween != null) tweens.Add(t.nextTween);
		}

		void Update() {
			foreach (Tween t in tweens.ToList()) {
				if (!tweens.Contains(t)) continue;
				t.elapsed += Time.deltaTime;
				if (t.elapsed < t.delay) continue;
				if (t.elapsed - t.delay >= t.duration) {
					tweens.Remove(t);
					Complete(t);
				} else {
					t.Apply((t.elapsed - t.delay) / t.duration);
				}
			}
		}
	}

	public static class GoKitLiteEasing {
		const float s = 1.70158f;
		public static class Linear {
			public static float EaseNone(float t) { return t; }
		}
		public static class Cubic {
			public static float EaseOut(float t) { return 1 - (1 - t) * (1 - t) * (1 - t); }
		}
		public static class Quartic {
			public static float EaseOut(float t) { return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t); }
		}
		public static class Back {
			public static float EaseIn(float t) { return t * t * ((s + 1) * t - s); }
			public static float EaseOut(float t) { t -= 1; return t * t * ((s + 1) * t + s) + 1; }
		}
		public static class Elastic {
			public static float EaseOut(float t) {
				if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
				return Mathf.Pow(2, -10 * t) * (float)Math.Sin((t * 10 - 0.75f) * 2 * Math.PI / 3) + 1;
			}
		}
	}

	public static class GoKitLiteActions {
		static System.Random random = new System.Random();

		/// <summary>Shakes around the local position the transform has now, fading out, and ends there.</summary>
		public static Action<Transform, float> shakePosition(Transform trans, float intensity) {
			Vector3 origin = trans.localPosition;
			return (t, time) => {
				float amount = intensity * (1 - time);
				t.localPosition = time >= 1 ? origin : origin + new Vector3((float)random.NextDouble() * 2 - 1, (float)random.NextDouble() * 2 - 1, 0) * amount;
			};
		}
	}
}
