// Stand-in for the Unity engine (not Unity's code): game objects, their components and the
// Object rules that the scripts rely on. Only the members that the scripts and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>False when null or destroyed, as a Unity object is in an if.</summary>
		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>Clones original with its children and components into the scene; references to the
		/// original's own objects point at the clone's.</summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject clone = original.Copy(null, map);
			foreach (Component c in map.Values.OfType<Component>())
				Remap(c, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		static void Remap (Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					Object found;
					if (v is Object && map.TryGetValue((Object)v, out found))
						f.SetValue(c, found);
					else if (v is Object[]) {
						var items = (Object[])((Object[])v).Clone();
						for (int i = 0; i < items.Length; i++)
							if (!ReferenceEquals(items[i], null) && map.TryGetValue(items[i], out found))
								items[i] = found;
						f.SetValue(c, items);
					}
				}
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy (Object obj) { Destroy(obj, 0); }

		/// <summary>Destroys the object t seconds from now; a later call never postpones an earlier one.</summary>
		public static void Destroy (Object obj, float t) {
			if (obj is GameObject && obj)
				Engine.DestroyAt((GameObject)obj, Time.time + t);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;

		/// <summary>A new object is in the scene at once; Engine.Prefab keeps one out of play.</summary>
		public GameObject (string name) {
			this.name = name;
			ownTransform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T> () where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find (string name) { return Engine.Active().FirstOrDefault(o => o.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.Active().FirstOrDefault(o => o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.Active().Where(o => o.tag == tag).ToArray(); }

		internal GameObject Copy (Transform parent, Dictionary<Object, Object> map) {
			var c = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			c.transform.parent = parent;
			c.transform.localPosition = transform.localPosition;
			c.transform.localRotation = transform.localRotation;
			map[this] = c;
			map[transform] = c.transform;
			foreach (Component k in components.Where(k => k != transform)) {
				Component n = k.CloneTo(c);
				c.components.Add(n);
				map[k] = n;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(c.transform, map);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		internal Component CloneTo (GameObject owner) {
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour)
				((MonoBehaviour)c).state = 0;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>Its Awake, Start, FixedUpdate, Update and contact messages are found by name, private
	/// ones included, and called by the frame step.</summary>
	public class MonoBehaviour : Behaviour {
		// 0 new, 1 awoken, 2 started
		internal int state;

		/// <summary>Runs the routine to its first yield now, then on from frame to frame.</summary>
		public void StartCoroutine (IEnumerator routine) { Engine.StartRoutine(this, routine); }
		public void StartCoroutine (string methodName) { StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null)); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting it keeps the world position; a child then follows its parent.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (!ReferenceEquals(parentTransform, null))
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (!ReferenceEquals(value, null))
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return ReferenceEquals(parentTransform, null) ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>Moves along the object's own rotated axes.</summary>
		public void Translate (Vector3 translation) { position += rotation * translation; }
		public void Translate (Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : rotation * translation; }
	}

	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Sprite : Object { }

	/// <summary>Nothing is drawn here; enabled only says whether it would be.</summary>
	public class Renderer : Component {
		public bool enabled = true;
	}

	/// <summary>No sound is played here.</summary>
	public class AudioSource : Component {
		public void Play () { }
	}

	public class TextMesh : Component {
		public string text = "";
	}

	/// <summary>Its position is the object's 2D position.</summary>
	public class Rigidbody2D : Component {
		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}
	}

	public class Collider2D : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>A box of size around the object's position.</summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D {
		readonly Collider2D collider;
		internal Collision2D (Collider2D collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component { }

	/// <summary>A 3D box of size around the object's position, hit by Physics.Raycast.</summary>
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>An orthographic camera: orthographicSize is half the view's height in world units.</summary>
	public class Camera : Component {
		public float orthographicSize = 5;

		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main {
			get { GameObject o = GameObject.FindGameObjectWithTag("MainCamera"); return o ? o.GetComponent<Camera>() : null; }
		}

		Vector2 halfView { get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); } }

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * halfView.x, c.y + (position.y / Screen.height * 2 - 1) * halfView.y, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / halfView.x + 1) / 2 * Screen.width, ((position.y - c.y) / halfView.y + 1) / 2 * Screen.height, position.z - c.z);
		}

		/// <summary>A ray straight into the view from the screen point.</summary>
		public Ray ScreenPointToRay (Vector3 position) { return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0))); }
	}
}
