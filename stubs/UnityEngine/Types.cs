// A plain stand-in for the Unity engine: the values, clips, cameras, time, input and logging that src/ calls.
using System;

namespace UnityEngine {
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	public record struct Quaternion(float x, float y, float z, float w) {
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Ray(Vector3 origin, Vector3 direction);

	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored. Unity adds the required component when the attribute's class is
		/// added.
		/// </summary>
		public RequireComponent(Type type) {
		}
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;

		// Clips are blank placeholders, over as soon as they start.
		public bool isPlaying { get { return false; } }

		public void Play() {
			Debug.Log("Sound: " + clip.name);
		}
	}

	// Orthographic, looking along +z from its position.
	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject[] cams = GameObject.FindGameObjectsWithTag("MainCamera");
				return cams.Length > 0 ? cams[0].GetComponent<Camera>() : null;
			}
		}

		float HalfWidth { get { return orthographicSize * rect.width * Screen.width / (rect.height * Screen.height); } }

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 c = transform.position;
			float x = ((p.x / Screen.width - rect.x) / rect.width * 2 - 1) * HalfWidth;
			float y = ((p.y / Screen.height - rect.y) / rect.height * 2 - 1) * orthographicSize;
			return new Ray(new Vector3(c.x + x, c.y + y, c.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			float x = (((p.x - c.x) / HalfWidth + 1) / 2 * rect.width + rect.x) * Screen.width;
			float y = (((p.y - c.y) / orthographicSize + 1) / 2 * rect.height + rect.y) * Screen.height;
			return new Vector3(x, y, p.z - c.z);
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// The frame time is fixed at 1/60 of a second. Unity's deltaTime follows the real frame
		/// time.
		/// </summary>
		public static float deltaTime { get { return 1f / 60; } }
	}

	public static class Random {
		static System.Random r = new System.Random();

		// The maximum is left out.
		public static int Range(int min, int max) {
			return r.Next(min, max);
		}

		// The maximum is included.
		public static float Range(float min, float max) {
			return min + (max - min) * r.Next(0, (1 << 24) + 1) / (1 << 24);
		}
	}

	public enum TouchPhase {
		Began
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// Set by the host for one frame; there is no touch screen here.
	public static class Input {
		internal static bool down;
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return 0; } }

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && down;
		}

		/// <summary>
		/// Any index gives an empty touch here. Unity throws for an index with no touch.
		/// </summary>
		public static Touch GetTouch(int index) {
			return new Touch();
		}
	}

	public static class Screen {
		/// <summary>
		/// These values are settable and fixed at 800. Unity's Screen.width and height are
		/// read-only and follow the window.
		/// </summary>
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 800;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}
}
