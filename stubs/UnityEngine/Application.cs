// Stand-in for the Unity engine, written from this game's calls, not Unity's code.
// The level loading and the player loop: one call of Frame runs one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Application {
		public static readonly List<GameObject> objects = new List<GameObject>(); // the loaded scene
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>(); // the host's scene builders
		public static string loadedLevelName;
		internal static List<Object> doomed = new List<Object>();
		static string nextLevel;

		public static void LoadLevel(string name) { nextLevel = name; }

		public static void Frame() {
			foreach (MonoBehaviour script in Scripts(false)) {
				script.started = true;
				Send(script, "Start");
			}
			foreach (MonoBehaviour script in Scripts(true)) Send(script, "FixedUpdate");
			Physics();
			foreach (MonoBehaviour script in Scripts(true)) Send(script, "Update");
			foreach (Object target in doomed) {
				if (target is Component component) {
					component.destroyed = true;
					component.gameObject.components.Remove(component);
				}
				else foreach (Transform t in ((GameObject)target).transform.Walk().ToList()) {
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
			}
			doomed.Clear();
			if (nextLevel != null) {
				foreach (GameObject o in objects) o.destroyed = true;
				objects.Clear();
				loadedLevelName = nextLevel;
				nextLevel = null;
				levels[loadedLevelName]();
			}
			Time.time += Time.deltaTime;
		}

		static List<T> Live<T>() where T : Component {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}
		static IEnumerable<MonoBehaviour> Scripts(bool started) { return Live<MonoBehaviour>().Where(s => s.enabled && s.started == started); }

		static void Send(MonoBehaviour script, string message, params object[] args) {
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// bodies fall and move; one entering other boxes touches the smallest, and bounces off it if it has no body
		static void Physics() {
			List<BoxCollider> boxes = Live<BoxCollider>();
			foreach (Rigidbody body in Live<Rigidbody>()) {
				if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
				Vector3 p = body.transform.position;
				// Only the body's centre point is tested against boxes, and a body needs no
				// collider of its own. Unity instead tests collider shapes against each other and
				// needs a collider on both.
				List<BoxCollider> inside = boxes.Where(b => b.gameObject != body.gameObject && b.Depth(p).x >= 0 && b.Depth(p).y >= 0 && b.Depth(p).z >= 0).ToList();
				BoxCollider hit = inside.Except(body.inside).OrderBy(b => b.size.x * b.size.y * b.size.z).FirstOrDefault();
				body.inside = inside;
				if (hit == null) continue;
				if (hit.GetComponent<Rigidbody>() == null) {
					Vector3 d = hit.Depth(p); // the nearest face is the one least deep
					if (d.y <= d.x && d.y <= d.z) body.velocity.y /= -2;
					else if (d.x <= d.z) body.velocity.x /= -2;
					else body.velocity.z /= -2;
				}
				foreach (MonoBehaviour script in body.gameObject.components.OfType<MonoBehaviour>().ToList()) {
					Send(script, "OnCollisionEnter", new Collision { gameObject = hit.gameObject });
				}
			}
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		/// <summary>
		/// Gravity stays off until it is set, whereas a new Unity Rigidbody has useGravity on.
		/// </summary>
		public bool useGravity;
		internal List<BoxCollider> inside = new List<BoxCollider>();
	}

	public class BoxCollider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 Depth(Vector3 p) { // how far inside each pair of faces p is
			Vector3 c = transform.position;
			return new Vector3(size.x / 2 - Mathf.Abs(p.x - c.x), size.y / 2 - Mathf.Abs(p.y - c.y), size.z / 2 - Mathf.Abs(p.z - c.z));
		}
	}

	public class Collision {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}
}
