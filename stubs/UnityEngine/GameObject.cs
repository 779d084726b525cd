// Stand-in for Unity's GameObject, Component, Behaviour and MonoBehaviour: the active flags,
// components, Invoke/InvokeRepeating and coroutines. The messages themselves are sent by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool inScene;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws a UnityException when a
		/// tag that is not defined is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			Attach(transform);
			EngineLoop.Register(this);
		}

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parentT)
					if (!t.gameObject.activeSelfFlag) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool before = activeInHierarchy;
			activeSelfFlag = value;
			EngineLoop.ActivityChanged(this, before);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			EngineLoop.Register(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform)) {
				// Unity replaces the Transform of an object that gets a RectTransform.
				if (!(transform is RectTransform)) {
					Transform old = transform;
					RectTransform rt = new RectTransform();
					rt.go = this;
					rt.localPositionV = old.localPositionV;
					rt.localRotationV = old.localRotationV;
					rt.localScale = old.localScale;
					rt.parentT = old.parentT;
					if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
					rt.children.AddRange(old.children);
					foreach (Transform ch in rt.children) ch.parentT = rt;
					components[components.IndexOf(old)] = rt;
					old.destroyed = true;
					transform = rt;
				}
				return transform;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is ParticleSystem) Attach(new ParticleSystemRenderer());   // Unity adds its renderer
			EngineLoop.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		// Like Unity: depth first, only objects active in the hierarchy.
		public T GetComponentInChildren<T>()
		{
			if (activeInHierarchy) {
				T own = GetComponent<T>();
				if (own != null) return own;
			}
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		// The first active scene object with that name.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.AllGameObjects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled {
			get { return enabledFlag; }
			set {
				if (value == enabledFlag) return;
				enabledFlag = value;
				if (this is MonoBehaviour) EngineLoop.EnabledChanged((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, startSent, enabledState;   // enabledState: OnEnable sent, OnDisable not yet

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		}
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvokes(this, methodName); }

		/// <summary>
		/// Only the IEnumerator overload exists here, and there is no StopCoroutine, so a coroutine
		/// ends only by finishing, by throwing, or when its object is deactivated or destroyed.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int waitFrame;
		internal double resumeAt;
		internal bool done;
	}
}
