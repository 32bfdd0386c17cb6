// Stand-in for the Unity engine's built-in components (the engine itself is not rebuilt): a
// perspective camera looking along +z, box colliders and ray casts, audio sources that print what
// they play, and renderers, text meshes, sprites, textures and particles as plain state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;

		public static Camera main {
			get {
				// The camera is found by the name "Main Camera". Unity finds the first enabled
				// camera tagged MainCamera.
				GameObject go = GameObject.Find("Main Camera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		float HalfHeight(float depth) { return depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		/// <summary>
		/// The camera's rotation, rect and orthographic mode are ignored, as if it always looked
		/// along world +z. Unity uses them all.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float h = HalfHeight(p.z), w = h * Screen.width / Screen.height;
			return transform.position + new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 d = p - transform.position;
			float h = HalfHeight(d.z), w = h * Screen.width / Screen.height;
			return new Vector3((d.x / w + 1) / 2 * Screen.width, (d.y / h + 1) / 2 * Screen.height, d.z);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)) - transform.position);
		}
	}

	public abstract class Collider : Component {
		public bool enabled = true;
		public abstract bool Raycast(Ray ray, out RaycastHit hit, float maxDistance);
	}

	/// <summary>A box of center and size around the object's world position; rotation is ignored.</summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			Vector3 c = transform.position + center, half = Vector3.Scale(size, transform.lossyScale) / 2;
			float near = 0f, far = maxDistance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - Math.Abs(half.x), c.y - Math.Abs(half.y), c.z - Math.Abs(half.z) };
			float[] hi = { c.x + Math.Abs(half.x), c.y + Math.Abs(half.y), c.z + Math.Abs(half.z) };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9) {
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			hit.distance = near;
			hit.point = ray.GetPoint(near);
			hit.collider = this;
			return true;
		}
	}

	public static class Physics {
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.All().Where(g => g.activeInHierarchy)) {
				foreach (Collider c in go.GetComponents<Collider>()) {
					RaycastHit hit;
					if (c.enabled && c.Raycast(ray, out hit, maxDistance)) hits.Add(hit);
				}
			}
			return hits.ToArray();
		}
	}

	public class AudioSource : Behaviour {
		public float pitch = 1f;
		public float volume = 1f;
		public bool isPlaying;

		int index { get { return Array.IndexOf(GetComponents<AudioSource>(), this); } }

		public void Play() {
			isPlaying = true;
			Console.WriteLine("[audio] {0} source {1} play pitch {2:0.0000}", name, index, pitch);
		}
		public void Stop() {
			isPlaying = false;
			Console.WriteLine("[audio] {0} source {1} stop", name, index);
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Reads the size from a PNG header.
		public bool LoadImage(byte[] data) {
			// Unity also decodes JPEG and keeps the pixels. Here any other data is refused and
			// only the size is kept.
			if (data.Length < 24 || data[1] != 'P') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class ParticleSystem : Component {
		public int particleCount;
		public void Emit(int count) { particleCount += count; }
	}
}
