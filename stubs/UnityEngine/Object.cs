// Stand-in for the Unity engine, which can't be had here: objects, components and the scene
// hierarchy, with only the members that the game, the other stand-ins and play/ use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		// As in Unity, a destroyed object tests false and equals null.
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Copies a GameObject with its components and children into the open scene; references
		/// between the copied parts point at the copies, as in Unity.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in map.Values)
				for (Type t = o.GetType(); o is Component && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(o, Remap(f.GetValue(o), map));
			if (copy.activeInHierarchy) EngineHost.Switch(copy, true);
			return copy;
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { active = src.active };
			go.transform.position = src.transform.position;
			go.transform.rotation = src.transform.rotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c == src.transform) continue;
				var k = (Component)c.MemberwiseClone();
				k.gameObject = go;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in src.transform.children)
				Copy(child.gameObject, map).transform.SetParent(go.transform);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
			if (!(value is Object[] array)) return value;
			var remapped = (Object[])array.Clone();
			for (int i = 0; i < array.Length; i++) remapped[i] = (Object)Remap(array[i], map);
			return remapped;
		}

		/// <summary>
		/// Destroys at once: OnDisable and OnDestroy run, and the object, its components and its
		/// children are gone.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			if (!obj) return;
			foreach (Transform child in obj.transform.children.ToArray()) Destroy(child.gameObject);
			bool wasActive = obj.inScene && obj.activeInHierarchy;
			foreach (Component c in obj.components)
			{
				if (c.awoken && wasActive) EngineHost.Call(c, "OnDisable");
				if (c.awoken) EngineHost.Call(c, "OnDestroy");
				c.destroyed = true;
			}
			obj.destroyed = true;
			obj.transform.SetParent(null);
			EngineHost.objects.Remove(obj);
		}

		public static void DontDestroyOnLoad(GameObject target)
		{
			target.keep = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, inScene = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			EngineHost.objects.Add(this);
		}

		/// <summary>
		/// A RectTransform takes the place of the Transform. Outside a scene load the new component
		/// wakes at once when its object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			if (c is Transform t)
			{
				if (transform != null) t.SetParent(transform.parent);
				if (transform != null) transform.SetParent(null);
				components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			if (inScene && !EngineHost.loading) EngineHost.Enable(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found && c) return found;
			return default(T);
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (inScene && !EngineHost.loading && was != activeInHierarchy) EngineHost.Switch(this, value);
		}

		/// <summary>
		/// Calls the method on every component that has it; a text value is converted to the
		/// method's parameter type.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null || !c) continue;
				received = true;
				ParameterInfo[] p = m.GetParameters();
				m.Invoke(c, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) });
			}
			if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// The first active object of that name in the open scene.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in EngineHost.objects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			EngineHost.StopCoroutines(this);
		}
	}

	/// <summary>
	/// Positions are kept as they are set; a parent's move does not carry its children.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }

		public void SetParent(Transform p)
		{
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
		}

		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform { }

	public class HideInInspectorAttribute : Attribute { }
}
