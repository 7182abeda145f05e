// Stand-in for the Unity engine, which these machines lack: objects, components, behaviours and
// the transform hierarchy. Only the members that src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string ownName;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : ownName; }
			set { if (this is Component c) c.gameObject.name = value; else ownName = value; }
		}

		// A destroyed object, or a component of one, counts as null.
		static bool Gone(Object o)
		{
			return (object)o == null || o.destroyed || o is Component c && c.gameObject.destroyed;
		}
		public static bool operator ==(Object a, Object b)
		{
			return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }

		public static Object Instantiate(Object original)
		{
			var root = ((GameObject)original).transform;
			return Instantiate(original, root.position, root.rotation);
		}

		// Copies the whole hierarchy; references into the original's hierarchy point at the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			var copy = Copy((GameObject)original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), map));
			foreach (var g in copy.Tree().Where(g => g.activeInHierarchy))
				Engine.Send(g, "OnEnable");
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (var c in original.components.Skip(1))
				map[c] = copy.Add(c.GetType());
			foreach (var child in original.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out var copy) ? copy : o;
			if (value is Array array)
			{
				var items = (Array)array.Clone();
				for (int i = 0; i < items.Length; i++)
					items.SetValue(CopyValue(array.GetValue(i), map), i);
				return items;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var items = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list)
					items.Add(CopyValue(item, map));
				return items;
			}
			return value;
		}

		// The object goes at the end of the frame.
		public static void Destroy(Object obj)
		{
			Engine.dying.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			Add(typeof(Transform));
			Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// This object and all below it, parents first.
		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
		}

		public void SetActive(bool value)
		{
			var was = Tree().Where(g => g.activeInHierarchy).ToList();
			activeSelf = value;
			foreach (var g in Tree())
				if (was.Contains(g) && !g.activeInHierarchy)
					g.StopCoroutines();
				else if (!was.Contains(g) && g.activeInHierarchy && Engine.scene.Contains(g))
					Engine.Send(g, "OnEnable");
		}

		internal void StopCoroutines()
		{
			foreach (var b in GetComponents<MonoBehaviour>())
				b.routines.Clear();
		}

		// Calls the method by name on each behaviour of the object, as a UI button does.
		public void SendMessage(string methodName)
		{
			if (!Engine.Send(this, methodName))
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		// Active scene objects only; prefabs are not in the scene.
		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator body;
		internal int frame;
		internal double time;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		internal bool started;

		// Runs to the first yield at once.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { body = routine };
			routines.Add(co);
			Engine.Resume(this, co);
			return co;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Keeps the world pose.
		public Transform parent
		{
			get { return up; }
			set
			{
				var p = position;
				var r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position
		{
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}
		public Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void LookAt(Vector3 worldPosition)
		{
			if ((worldPosition - position).magnitude > 0)
				rotation = Quaternion.LookRotation(worldPosition - position);
		}
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
