// A plain stand-in for the Unity engine: its player loop, run by the host (the player and the tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static List<(MonoBehaviour b, float due, Action run)> timers = new List<(MonoBehaviour, float, Action)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// A fresh scene, the last one dropped.
		public static void NewScene() {
			objects.Clear();
			doomed.Clear();
			timers.Clear();
			Physics.Reset();
			Time.time = 0;
			Input.down = false;
		}

		// An object outside the scene, to be instantiated.
		public static GameObject Prefab(string name) {
			return new GameObject(name, false);
		}

		// A left click at a screen pixel on the next frame.
		public static void Click(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.down = true;
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) {
				Frame();
			}
		}

		public static void Frame() {
			foreach (MonoBehaviour b in Behaviours(false)) {
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start");
				}
			}
			Physics.Step();
			Each("Update");
			foreach (var t in timers.Where(t => t.due <= Time.time).ToList()) {
				timers.Remove(t);
				if (t.b.gameObject.inScene) {
					t.run();
				}
			}
			Each("LateUpdate");
			Input.down = false;
			Flush();
			Time.time += Time.deltaTime;
		}

		public static void Quit() {
			foreach (MonoBehaviour b in Behaviours(false)) {
				Call(b, "OnApplicationQuit");
			}
			Flush();
			PlayerPrefs.Save();
		}

		static void Flush() {
			foreach (GameObject g in doomed.ToList()) {
				Remove(g);
			}
			doomed.Clear();
		}

		static void Remove(GameObject g) {
			g.inScene = false;
			objects.Remove(g);
			g.transform.parent = null;
			foreach (Transform c in g.transform.children.ToList()) {
				Remove(c.gameObject);
			}
		}

		static List<MonoBehaviour> Behaviours(bool started) {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.on && b.enabled && (b.started || !started)).ToList();
		}

		static void Each(string message) {
			foreach (MonoBehaviour b in Behaviours(true)) {
				if (b.gameObject.activeInHierarchy && b.gameObject.inScene) {
					Call(b, message);
				}
			}
		}

		// Awake the first time, then OnEnable, for each behaviour that has just become active in the scene.
		internal static void Enable(GameObject g) {
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) {
				bool live = g.inScene && g.activeInHierarchy;
				if (live && !b.on) {
					b.on = true;
					if (!b.awoken) {
						b.awoken = true;
						Call(b, "Awake");
					}
					Call(b, "OnEnable");
				}
				b.on = live;
			}
			foreach (Transform c in g.transform.children.ToList()) {
				Enable(c.gameObject);
			}
		}

		// A message reaches private methods too; what it throws is logged, as Unity does.
		internal static void Call(MonoBehaviour b, string name, object arg = null) {
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m)) {
				m = methods[(b.GetType(), name)] = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			try {
				m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Later(MonoBehaviour b, float delay, Action run) {
			timers.Add((b, Time.time + delay, run));
		}

		internal static void Step(MonoBehaviour b, IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds w = routine.Current as WaitForSeconds;
				Later(b, w == null ? 0 : w.seconds, () => Step(b, routine));
			}
		}
	}
}
