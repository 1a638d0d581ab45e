// Stand-in for the Unity engine (4.x API): GUI, sound, camera, physics and the other components the
// scripts use. Nothing is rendered, heard or simulated: GUI keeps what a frame draws for the host to
// read, sounds are written out as lines, and rays are cast against axis-aligned boxes.
using System.Collections.Generic;

namespace UnityEngine {

	public class GUIStyle {
		public int fontSize;
	}

	public class Texture : Object {}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) {}
	}

	public static class GUI {
		// One thing drawn: its kind ("label", "button", "texture"), rect and text or texture name.
		public class Drawn {
			public string kind, text;
			public Rect rect;
		}

		public static readonly List<Drawn> drawn = new List<Drawn>();
		// The point clicked this frame (GUI pixels, origin top left), set by the host.
		public static Vector2? click;

		public static void Label (Rect position, string text) { Draw("label", position, text); }
		public static void Label (Rect position, string text, GUIStyle style) { Draw("label", position, text); }
		public static void DrawTexture (Rect position, Texture image) { Draw("texture", position, image ? image.name : ""); }

		// True in the frame whose click lies in it; the first button hit uses up the click.
		public static bool Button (Rect position, string text, GUIStyle style) {
			Draw("button", position, text);
			if (click == null || !position.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		static void Draw (string kind, Rect rect, string text) {
			Drawn d = new Drawn();
			d.kind = kind;
			d.rect = rect;
			d.text = text;
			drawn.Add(d);
		}
	}

	// A screen-space picture; pixelInset is its screen rect, origin bottom left.
	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;

		public bool HitTest (Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		// From Play until Stop; one-shots do not count.
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			Sound(clip);
		}

		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { Sound(clip); }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Sound(clip); }

		static void Sound (AudioClip clip) { Engine.Log("sound: " + (clip ? clip.name : "none")); }
	}

	public static class AudioListener {
		public static float volume = 1f;
		public static bool pause;
	}

	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
	}

	public class AnimationClip : Object {}

	public class AnimationState {
		public float speed = 1f;
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		// Nothing is animated; the scripts read and set the state's speed.
		public void Play () {}
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	// A pinhole camera looking along its forward axis.
	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		// The enabled camera tagged MainCamera.
		public static Camera main {
			get {
				foreach (Camera c in Engine.Live<Camera>())
					if (c.enabled && c.tag == "MainCamera")
						return c;
				return null;
			}
		}

		float Focal { get { return Screen.height * 0.5f / (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// Screen pixels, origin bottom left; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width * 0.5f + p.x / p.z * Focal, Screen.height * 0.5f + p.y / p.z * Focal, p.z);
		}

		public Ray ScreenPointToRay (Vector3 position) {
			Vector3 d = new Vector3((position.x - Screen.width * 0.5f) / Focal, (position.y - Screen.height * 0.5f) / Focal, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	// An axis-aligned box of this size, centred on the object.
	public class Collider : Component {
		public Vector3 size = Vector3.one;

		// How far along the ray the box begins, or -1 when the ray misses it.
		internal float Cast (Vector3 origin, Vector3 direction) {
			float near = 0f, far = float.MaxValue;
			Vector3 centre = transform.position;
			for (int i = 0; i < 3; i++) {
				float min = centre[i] - size[i] / 2f, max = centre[i] + size[i] / 2f;
				if (System.Math.Abs(direction[i]) < 1e-6f) {
					if (origin[i] < min || origin[i] > max)
						return -1f;
					continue;
				}
				float t1 = (min - origin[i]) / direction[i], t2 = (max - origin[i]) / direction[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
				if (near > far)
					return -1f;
			}
			return near;
		}
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		public static bool Raycast (Vector3 origin, Vector3 direction, float distance, int layerMask) {
			RaycastHit hit;
			return Cast(new Ray(origin, direction), out hit, distance, layerMask);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			return Cast(ray, out hitInfo, Mathf.Infinity, -1);
		}

		// The nearest collider of an active object on a layer in the mask, within distance.
		static bool Cast (Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			foreach (Collider c in Engine.Live<Collider>()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				float t = c.Cast(ray.origin, ray.direction);
				if (t >= 0f && t <= distance && (hit.collider == null || t < hit.distance)) {
					hit.collider = c;
					hit.distance = t;
					hit.point = ray.origin + ray.direction * t;
				}
			}
			return hit.collider != null;
		}
	}
}
