// A plain stand-in for the Unity engine's physics: boxes around positions, velocities, pushing movers and triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// A box of this size around its object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
		internal Vector3? last;

		internal bool Contains(Vector3 p, Vector3 center) {
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(p[i] - center[i]) > size[i] / 2) {
					return false;
				}
			}
			return true;
		}

		// The distance along the ray to where it enters the box, or -1.
		internal float Enter(Ray r) {
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float lo = transform.position[i] - size[i] / 2, hi = lo + size[i];
				if (r.direction[i] == 0) {
					if (r.origin[i] < lo || r.origin[i] > hi) {
						return -1;
					}
					continue;
				}
				float a = (lo - r.origin[i]) / r.direction[i], b = (hi - r.origin[i]) / r.direction[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;

		public void AddForce(Vector3 force) {
			velocity = velocity + force;
		}
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

		static List<T> Live<T>() where T : Component {
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			foreach (Collider c in Live<Collider>()) {
				float t = c.Enter(ray);
				if (t >= 0 && t <= distance) {
					distance = t;
					hit.point = ray.origin + ray.direction * t;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		internal static void Reset() {
			inside.Clear();
		}

		// Bodies move by their velocity; a moved collider with no rigidbody pushes along every body it
		// has just come to contain; a body entering a trigger sends it OnTriggerEnter.
		internal static void Step() {
			List<Rigidbody> bodies = Live<Rigidbody>();
			foreach (Rigidbody rb in bodies) {
				rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;
				rb.velocity = rb.velocity * Math.Max(0, 1 - rb.drag * Time.deltaTime);
			}
			List<Collider> colliders = Live<Collider>();
			foreach (Collider c in colliders.Where(c => !c.isTrigger && c.rigidbody == null)) {
				Vector3 now = c.transform.position, was = c.last ?? now;
				c.last = now;
				if (now != was) {
					foreach (Rigidbody rb in bodies) {
						Vector3 p = rb.transform.position;
						if (c.Contains(p, now) && !c.Contains(p, was)) {
							rb.transform.position = p + (now - was);
						}
					}
				}
			}
			foreach (Collider t in colliders.Where(c => c.isTrigger)) {
				foreach (Rigidbody rb in bodies) {
					Collider col = rb.gameObject.GetComponent<Collider>();
					if (!t.Contains(rb.transform.position, t.transform.position)) {
						inside.Remove((t, col));
					}
					else if (inside.Add((t, col)) && !Engine.doomed.Contains(rb.gameObject)) {
						t.gameObject.SendMessage("OnTriggerEnter", col);
					}
				}
			}
		}
	}
}
