// Stand-in for the Unity engine: objects, game objects, components, behaviours and transforms.
using System.Collections.Generic;

#pragma warning disable 660, 661
namespace UnityEngine
{
	/// <summary>
	/// Objects get increasing ids and a destroyed one counts as null; each game object registers in
	/// the engine's list when built and starts with a Transform.
	/// </summary>
	public class Object
	{
		static int _count;
		internal int id = ++_count;
		internal bool destroyed;
		public string name;

		// A destroyed object is false as a bool and equals null, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool _a = a, _b = b;
			return _a && _b ? ReferenceEquals(a, b) : _a == _b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal Object clone()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++_count;
			return o;
		}

		/// <summary>
		/// Casts to GameObject, so only game objects can be copied; Unity also accepts a component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.copy((GameObject)original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Engine.copy((GameObject)original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		/// <summary>
		/// Casts to GameObject; Unity can also destroy a single component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) { Engine.destroy((GameObject)obj, t); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T t) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Engine.attach(this, c);
			Engine.awake(c);
			return c;
		}

		// Calls the method, private too, on every component of the object.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) Engine.call(c, methodName, value);
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.invoke(this, methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invoke(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName); }
	}

	// Position is the parent's position plus localPosition; parents' rotation and scale are not applied.
	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Searches direct children only, by exact name; Unity's also takes a slash-separated path.
		/// </summary>
		public Transform Find(string name) { return children.Find(c => c.gameObject.name == name); }

		public void Translate(float x, float y, float z) { localPosition = localPosition + new Vector3(x, y, z); }

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Vector3 e = localRotation.eulerAngles;
			localRotation = Quaternion.Euler(e.x + xAngle, e.y + yAngle, e.z + zAngle);
		}
	}
}
