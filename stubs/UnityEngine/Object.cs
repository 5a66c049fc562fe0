// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the members the game's scripts call, run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		static GameObject Owner(Object o) { return o is Component c ? c.gameObject : o as GameObject; }

		public static void Destroy(Object o) { if (Owner(o)) Host.DestroyLater(Owner(o)); }
		public static void DestroyImmediate(Object o) { if (Owner(o)) Host.DestroyNow(Owner(o)); }
		public static void DontDestroyOnLoad(Object o) { if (Owner(o)) Owner(o).kept = true; }
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Attach(new RectTransform());
			Host.world.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal T Attach<T>(T c) where T : Component { c.gameObject = this; components.Add(c); return c; }

		public T AddComponent<T>() where T : Component
		{
			T c = Attach((T)Activator.CreateInstance(typeof(T), true));
			if (!Host.building && activeInHierarchy) Host.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>()
		{
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!Host.building && was != activeInHierarchy) Host.ActiveChanged(this, !was);
		}

		public static GameObject Find(string name)
		{
			return Host.world.FirstOrDefault(g => g && g.name == name && g.activeInHierarchy);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				found |= Host.Call(mb, methodName, value, true);
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awake;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (awake && gameObject.activeInHierarchy && this is MonoBehaviour mb)
					Host.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Host.StartRoutine(this, (IEnumerator)Host.Invoke(this, methodName, value), methodName);
		}
		public void StopCoroutine(string methodName) { Host.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending { owner = this, name = methodName, due = Time.time + time }); }
		public void CancelInvoke() { Host.invokes.RemoveAll(p => p.owner == this); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		public Vector2 anchoredPosition { get; set; }
	}
}
