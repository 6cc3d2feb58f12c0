/*
 * Plain stand-in for the Unity engine: objects, game objects and components. As in Unity, a
 * destroyed object compares equal to null; Instantiate copies a whole hierarchy and wakes it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	string objectName;
	internal bool destroyed;

	public virtual string name { get { return objectName; } set { objectName = value; } }

	internal virtual bool Alive { get { return !destroyed; } }

	static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.Alive; }

	public static bool operator ==(Object a, Object b) {
		if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
		return ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return !IsNull(o); }
	/// <summary>
	/// Equals is plain reference equality here, so a destroyed object's Equals(null) is false,
	/// while in Unity it is true, as with ==.
	/// </summary>
	public override bool Equals(object other) { return base.Equals(other); }
	public override int GetHashCode() { return base.GetHashCode(); }

	// Destruction takes effect at the end of the frame.
	public static void Destroy(Object obj) {
		if (!IsNull(obj)) Host.destroyQueue.Add(obj);
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		// Only a GameObject can be cloned here; passing a component throws InvalidCastException,
		// while Unity clones the component's whole object and returns the copy of that component.
		var source = (GameObject)original;
		var map = new Dictionary<object, object>();
		GameObject copy = CopyHierarchy(source.transform, null, map).gameObject;
		copy.name = source.name + "(Clone)";
		foreach (var pair in map) {
			if (pair.Value is Component && !(pair.Value is Transform)) CopyFields(pair.Key, pair.Value, map);
		}
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		Host.Wake(copy);
		return copy;
	}

	static Transform CopyHierarchy(Transform source, Transform parent, Dictionary<object, object> map) {
		var go = new GameObject(source.gameObject.name);
		go.tag = source.gameObject.tag;
		map[source.gameObject] = go;
		map[source] = go.transform;
		go.transform.parentTransform = parent;
		if (parent != null) parent.children.Add(go.transform);
		go.transform.localPosition = source.localPosition;
		go.transform.localRotation = source.localRotation;
		foreach (Component c in source.gameObject.components) {
			if (c is Transform) continue;
			var copy = (Component)Activator.CreateInstance(c.GetType(), true);
			copy.gameObject = go;
			go.components.Add(copy);
			map[c] = copy;
		}
		foreach (Transform child in source.children) CopyHierarchy(child, go.transform, map);
		return go.transform;
	}

	// Fields that point into the copied hierarchy point at the copies; arrays are copied.
	static void CopyFields(object source, object copy, Dictionary<object, object> map) {
		for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType) {
			// Every instance field is copied, private and unmarked ones included, while Unity
			// copies only serialized fields and leaves the others at their defaults.
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				object value = f.GetValue(source);
				if (value is Array) {
					var array = (Array)((Array)value).Clone();
					for (int i = 0; i < array.Length; i++) array.SetValue(Mapped(array.GetValue(i), map), i);
					value = array;
				}
				f.SetValue(copy, Mapped(value, map));
			}
		}
		if (copy is Renderer) ((Renderer)copy).CopyMaterials();
	}

	static object Mapped(object value, Dictionary<object, object> map) {
		object mapped;
		return value != null && map.TryGetValue(value, out mapped) ? mapped : value;
	}
}

public class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool inScene = true;
	public string tag = "Untagged";

	public GameObject(string name) {
		this.name = name;
		components.Add(new Transform { gameObject = this });
		Host.scene.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	public Transform transform { get { return (Transform)components[0]; } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }

	public T GetComponent<T>() where T : Component {
		foreach (Component c in components) {
			if (c is T && !c.destroyed) return (T)c;
		}
		return null;
	}

	public T AddComponent<T>() where T : Component, new() {
		var c = new T();
		c.gameObject = this;
		components.Add(c);
		if (c is MonoBehaviour && inScene && !Host.building) Host.Call(c, "Awake");
		return c;
	}

	/// <summary>
	/// The name is matched whole, so a path with '/' finds nothing here, while Unity walks such a
	/// path down the hierarchy.
	/// </summary>
	public static GameObject Find(string name) {
		foreach (GameObject go in Host.scene) {
			if (go.name == name && go.Alive) return go;
		}
		return null;
	}

	public static GameObject[] FindGameObjectsWithTag(string tag) {
		return Host.scene.FindAll(go => go.tag == tag && go.Alive).ToArray();
	}
}

public class Component : Object {
	internal GameObject gameObject_;

	public GameObject gameObject { get { return gameObject_; } internal set { gameObject_ = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public string tag { get { return gameObject.tag; } }
	/// <summary>
	/// Only the getter is overridden, so setting a component's name stores it unseen on the
	/// component, while in Unity it renames the game object.
	/// </summary>
	public override string name { get { return gameObject.name; } }

	internal override bool Alive { get { return !destroyed && gameObject != null && !gameObject.destroyed; } }

	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

	public T GetComponentInChildren<T>() where T : Component {
		T found = GetComponent<T>();
		if (found != null) return found;
		foreach (Transform child in transform.children) {
			found = child.GetComponentInChildren<T>();
			if (found != null) return found;
		}
		return null;
	}
}

public class Behaviour : Component {
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	/// <summary>
	/// Writes to the console, not to Unity's log as Debug.Log does.
	/// </summary>
	public static void print(object message) {
		Console.WriteLine(message);
	}

	// Runs the routine to its first yield now; the frame loop resumes it.
	public Coroutine StartCoroutine(System.Collections.IEnumerator routine) {
		var c = new Coroutine { owner = this, routine = routine };
		Host.Step(c);
		return c;
	}

	public Coroutine StartCoroutine(string methodName) {
		MethodInfo m = Host.FindMethod(GetType(), methodName);
		return StartCoroutine((System.Collections.IEnumerator)m.Invoke(this, null));
	}
}

public class Coroutine {
	internal MonoBehaviour owner;
	internal System.Collections.IEnumerator routine;
	internal int frame;
	internal double resumeAt;
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute {
}
}
