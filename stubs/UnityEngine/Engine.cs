// Stand-in for the Unity engine: the host's side of it. It holds the scene, runs its frames
// (Awake, Start, invokes, Update, tweens, physics, LateUpdate, destroys) and copies prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour behaviour; public string method; public float due, rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Pending> invokes = new List<Pending>();
		static List<Component> _toAwake = new List<Component>();
		static List<KeyValuePair<GameObject, float>> _destroys = new List<KeyValuePair<GameObject, float>>();
		static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		static bool _loaded;
		static double _time;

		// Set by Application.Quit: the host's loop ends.
		public static bool quit;

		// Runs one frame of dt seconds.
		public static void Step(float dt)
		{
			Input.next_frame();
			if (!_loaded) {
				_loaded = true;
				// Every component queued before the first frame gets Awake here, including those
				// on inactive objects, unlike Unity, which wakes a script only once its object is
				// active.
				foreach (Component c in _toAwake.ToArray()) call(c, "Awake");
				_toAwake.Clear();
			}
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.started && live(b)) {
					b.started = true;
					call(b, "Start");
				}
			}
			_time += dt;
			Time.deltaTime = dt;
			Time.time = (float)_time;
			foreach (Pending i in invokes.ToArray()) {
				if (!invokes.Contains(i) || i.due > Time.time) continue;
				if (i.rate > 0f && i.behaviour) i.due += i.rate;
				else invokes.Remove(i);
				if (i.behaviour) call(i.behaviour, i.method);
			}
			update("Update");
			LeanTween.update(dt);
			// Physics steps once per frame with the frame's dt, after Update and the tweens; Unity
			// steps its physics on the fixed timestep, before Update.
			Physics.step(dt);
			update("LateUpdate");
			foreach (KeyValuePair<GameObject, float> d in _destroys.ToArray()) {
				if (d.Value > Time.time) continue;
				_destroys.Remove(d);
				kill(d.Key);
			}
		}

		// Drops the scene and all engine state for a fresh one.
		public static void Clear()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			components.Clear();
			invokes.Clear();
			_toAwake.Clear();
			_destroys.Clear();
			_loaded = false;
			_time = 0;
			Time.time = Time.deltaTime = 0f;
			quit = false;
			Input.clear();
			Screen.width = 800;
			Screen.height = 480;
			Physics.clear();
			// The same seed again, and PlayerPrefs read again from its file.
			Random.seed = Random.seed;
			PlayerPrefs.path = PlayerPrefs.path;
			LeanTween.tweens.Clear();
			CFX_SpawnSystem.pool.Clear();
		}

		// Takes a built object and its children out of the scene to serve as a prefab.
		public static void Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Component c in go.components) {
				components.Remove(c);
				_toAwake.Remove(c);
			}
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
		}

		static bool live(Behaviour b)
		{
			return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static void update(string method)
		{
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.started && live(b)) call(b, method);
			}
		}

		internal static void call(Component c, string method, object arg = null)
		{
			Type type = c.GetType();
			string key = type.FullName + "." + method;
			MethodInfo m;
			if (!_methods.TryGetValue(key, out m)) {
				m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				_methods[key] = m;
			}
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			components.Add(c);
			// A public array left null becomes an empty one, as Unity's serializer leaves it.
			foreach (FieldInfo f in c.GetType().GetFields()) {
				if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
		}

		internal static void awake(Component c)
		{
			if (_loaded) call(c, "Awake");
			else _toAwake.Add(c);
		}

		internal static void invoke(MonoBehaviour b, string method, float time, float rate)
		{
			invokes.Add(new Pending { behaviour = b, method = method, due = Time.time + time, rate = rate });
		}

		internal static void destroy(GameObject go, float t)
		{
			_destroys.Add(new KeyValuePair<GameObject, float>(go, Time.time + t));
		}

		static void kill(GameObject go)
		{
			go.transform.parent = null;
			foreach (Transform child in go.transform.children.ToArray()) kill(child.gameObject);
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) {
				c.destroyed = true;
				components.Remove(c);
			}
		}

		// Copies a tree, re-points the fields that refer inside it at the copies, then wakes them.
		internal static GameObject copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = copy_tree(original, null, map);
			root.name = original.name + "(Clone)";
			List<Component> made = new List<Component>();
			foreach (Object o in map.Values) {
				Component c = o as Component;
				if (c == null) continue;
				made.Add(c);
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(c);
						Object target;
						if (v is Object && map.TryGetValue((Object)v, out target)) f.SetValue(c, target);
						else if (v is Object[] && !(c is Transform)) {
							Object[] a = (Object[])((Array)v).Clone();
							for (int i = 0; i < a.Length; i++) if (a[i] != null && map.TryGetValue(a[i], out target)) a[i] = target;
							f.SetValue(c, a);
						}
					}
				}
			}
			// Copies wake at once even when inactive, whereas Unity waits until they are
			// activated.
			foreach (Component c in made) awake(c);
			return root;
		}

		static GameObject copy_tree(GameObject o, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
			Transform t = go.transform;
			t.parent = parent;
			t.localPosition = o.transform.localPosition;
			t.localRotation = o.transform.localRotation;
			t.localScale = o.transform.localScale;
			map[o] = go;
			map[o.transform] = t;
			foreach (Component c in o.components) {
				if (c is Transform) continue;
				Component k = (Component)c.clone();
				if (k is MonoBehaviour) ((MonoBehaviour)k).started = false;
				k.gameObject = go;
				go.components.Add(k);
				components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in o.transform.children) copy_tree(child.gameObject, t, map);
			return go;
		}
	}
}
