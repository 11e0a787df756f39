// Stand-in for the Unity engine, written from this game's calls, not Unity's code.
// Objects, components and transforms of the one loaded scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		// a destroyed object compares equal to null
		public static bool operator ==(Object a, Object b) {
			bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object target) {
			if (!(target is null)) Application.doomed.Add(target);
		}
		public static T Instantiate<T>(T original) where T : Object {
			// Only a GameObject can be copied here. Unity also takes a component, copies its whole
			// object and returns the copy's component.
			return (T)(Object)((GameObject)(Object)original).Clone(null);
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Application.objects.Add(this);
		}
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component {
			return transform.Walk().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}
		public static GameObject Find(string name) {
			return Application.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Where(c => !(c is Transform))) {
				// References stay pointed at the originals. Unity instead points references into
				// the copied hierarchy at the new copies.
				Component c = component.Copy(); // fields copied
				c.gameObject = copy;
				copy.components.Add(c);
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public static void print(object message) { System.Console.WriteLine(message); }
	}

	public class Transform : Component {
		Vector3 local;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// Parent rotation and scale are ignored, unlike Unity's position.
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}
		public Transform parent {
			get { return up; }
			set {
				Vector3 world = position; // keeps the world position
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = world;
			}
		}
		public Transform root { get { return up == null ? this : up.root; } }
		/// <summary>
		/// Only a direct child's name matches; Unity also takes a path with slashes.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		internal IEnumerable<Transform> Walk() {
			yield return this;
			foreach (Transform child in children) foreach (Transform t in child.Walk()) yield return t;
		}
	}
}
