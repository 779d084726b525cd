// Stand-in for Unity's player loop (EngineLoop, driven by the host and tests), plus Time, Input,
// KeyCode, Debug and UnityException. Sends the messages Awake, OnEnable, OnDisable, Start, Update,
// OnApplicationPause and OnApplicationFocus, runs Invoke and coroutines, and destroys at frame end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>
		/// Each Frame advances the clock by exactly this step, so Time.deltaTime is always
		/// FrameTime times timeScale, unlike Unity, where it is the measured length of the last
		/// frame.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		class InvokeEntry
		{
			public MonoBehaviour target;
			public string name;
			public MethodInfo method;
			public double due;
			public float rate;   // < 0: once
			public long id;
		}

		static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> ticking = new List<MonoBehaviour>();   // those with Start or Update
		static bool tickingDirty;
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static long nextInvokeId;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<WWW> pendingRequests = new List<WWW>();
		static List<Type> executionOrder = new List<Type>();
		static readonly Dictionary<Type, int> execIndex = new Dictionary<Type, int>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int frameCount;

		public static bool SceneLoaded { get; private set; }
		public static List<string> Errors { get; } = new List<string>();

		public static IEnumerable<GameObject> AllGameObjects {
			get {
				foreach (GameObject go in gameObjects.ToArray())
					if (go.inScene && !go.destroyed) yield return go;
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in gameObjects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			gameObjects.Clear();
			behaviours.Clear();
			ticking.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pendingRequests.Clear();
			executionOrder = new List<Type>();
			execIndex.Clear();
			Errors.Clear();
			Input.Clear();
			Time.Reset();
			frameCount = 0;
			SceneLoaded = false;
		}

		public static void LoadScene(IList<GameObject> roots, IList<Type> order)
		{
			executionOrder = new List<Type>(order);
			execIndex.Clear();
			foreach (GameObject root in roots) MarkScene(root.transform);
			SceneLoaded = true;
			Time.levelLoadTime = Time.timeD;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in behaviours)
				if (mb.go.inScene) list.Add(mb);
			SortByOrder(list);
			foreach (MonoBehaviour mb in list) {
				if (mb.destroyed || mb.awoken || !mb.go.activeInHierarchy) continue;
				mb.awoken = true;
				Send(mb, "Awake");
			}
			foreach (MonoBehaviour mb in list) {
				if (mb.destroyed || !mb.awoken || !mb.enabledFlag || mb.enabledState || !mb.go.activeInHierarchy) continue;
				mb.enabledState = true;
				Send(mb, "OnEnable");
			}
			tickingDirty = true;
		}

		static void MarkScene(Transform t)
		{
			t.gameObject.inScene = true;
			foreach (Transform c in t.children) MarkScene(c);
		}

		/// <summary>
		/// Only Start and Update are sent each frame here; a LateUpdate or FixedUpdate method is
		/// never called, unlike Unity, which calls both every frame.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			Time.Advance(FrameTime);
			Input.BeginFrame();
			WWW[] requests = pendingRequests.ToArray();
			pendingRequests.Clear();
			foreach (WWW w in requests) w.Answer();

			if (tickingDirty) { SortByOrder(ticking); tickingDirty = false; }
			MonoBehaviour[] snapshot = ticking.ToArray();
			foreach (MonoBehaviour mb in snapshot) {
				if (mb.destroyed || mb.startSent || !mb.enabledState) continue;
				mb.startSent = true;
				Send(mb, "Start");
			}
			foreach (MonoBehaviour mb in snapshot) {
				if (mb.destroyed || !mb.startSent || !mb.enabledState) continue;
				Send(mb, "Update");
			}
			RunInvokes();
			RunCoroutines();
			Object[] doomed = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in doomed) DestroyNow(o);
			Input.EndFrame();
		}

		public static void RunSeconds(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Press(Action action)
		{
			try {
				action();
			} catch (Exception e) {
				LogException(e);
			}
		}

		public static void SendApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
		public static void SendApplicationFocus(bool focus) { Broadcast("OnApplicationFocus", focus); }

		static void Broadcast(string message, bool arg)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in behaviours)
				if (IsLive(mb.go) && mb.awoken && mb.go.activeInHierarchy) list.Add(mb);
			SortByOrder(list);
			foreach (MonoBehaviour mb in list)
				if (!mb.destroyed) Send(mb, message, arg);
		}

		// ---- registration and activation ----

		internal static void Register(GameObject go)
		{
			go.inScene = SceneLoaded;
			gameObjects.Add(go);
		}

		internal static void Register(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			Type t = mb.GetType();
			if (FindMethod(t, "Start", 0) != null || FindMethod(t, "Update", 0) != null) {
				ticking.Add(mb);
				tickingDirty = true;
			}
		}

		static bool IsLive(GameObject go) { return SceneLoaded && go.inScene && !go.destroyed; }

		// AddComponent after load: Awake (and OnEnable) at once on an active object.
		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || !IsLive(mb.go) || !mb.go.activeInHierarchy) return;
			mb.awoken = true;
			Send(mb, "Awake");
			if (!mb.destroyed && mb.enabledFlag && !mb.enabledState && mb.go.activeInHierarchy) {
				mb.enabledState = true;
				Send(mb, "OnEnable");
			}
		}

		// A new tree (Instantiate) gets its messages like an activation.
		internal static void ObjectCreated(GameObject root)
		{
			if (IsLive(root) && root.activeInHierarchy) Activate(root);
		}

		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			if (!IsLive(go)) return;
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			if (now) Activate(go); else Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || !go.activeInHierarchy) continue;
				if (!mb.awoken) {
					mb.awoken = true;
					Send(mb, "Awake");
				}
				if (!mb.destroyed && mb.enabledFlag && !mb.enabledState && go.activeInHierarchy) {
					mb.enabledState = true;
					Send(mb, "OnEnable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelfFlag && !child.destroyed) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				StopCoroutines(mb);
				if (mb.enabledState) {
					mb.enabledState = false;
					Send(mb, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelfFlag && !child.destroyed) Deactivate(child.gameObject);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken || !IsLive(mb.go) || !mb.go.activeInHierarchy) return;
			if (mb.enabledFlag && !mb.enabledState) {
				mb.enabledState = true;
				Send(mb, "OnEnable");
			} else if (!mb.enabledFlag && mb.enabledState) {
				mb.enabledState = false;
				Send(mb, "OnDisable");
			}
		}

		// Script execution order: index of the type (or nearest listed base type), unlisted after; then creation order.
		static int ExecIndex(Type t)
		{
			int idx;
			if (execIndex.TryGetValue(t, out idx)) return idx;
			idx = int.MaxValue;
			for (Type b = t; b != null; b = b.BaseType) {
				int i = executionOrder.IndexOf(b);
				if (i >= 0) { idx = i; break; }
			}
			execIndex[t] = idx;
			return idx;
		}

		static void SortByOrder(List<MonoBehaviour> list)
		{
			list.Sort((a, b) => {
				int c = ExecIndex(a.GetType()).CompareTo(ExecIndex(b.GetType()));
				return c != 0 ? c : a.seq.CompareTo(b.seq);
			});
		}

		// ---- messages ----

		// A method by name on the type or its bases, any access level, with that many parameters.
		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			(Type, string, int) key = (type, name, paramCount);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == paramCount) { found = m; break; }
				}
			}
			methods[key] = found;
			return found;
		}

		static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
			if (m != null) Call(mb, m, args);
		}

		static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try {
				m.Invoke(mb, args.Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException ?? e);
			} catch (Exception e) {
				LogException(e);
			}
		}

		internal static void LogException(Exception e)
		{
			string text = e.ToString();
			Console.Error.WriteLine(text);
			Errors.Add(text);
		}

		internal static void LogError(string text)
		{
			Console.Error.WriteLine(text + Environment.NewLine + new StackTrace(2, true));
			Errors.Add(text);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null) {
				LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new InvokeEntry { target = mb, name = name, method = m, due = Time.timeD + time, rate = rate, id = nextInvokeId++ });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string name)
		{
			invokes.RemoveAll(e => e.target == (object)mb && (name == null || e.name == name));
		}

		static void RunInvokes()
		{
			long limit = nextInvokeId;   // invokes added while running wait for the next frame
			while (true) {
				InvokeEntry best = null;
				foreach (InvokeEntry e in invokes)
					if (e.id < limit && e.due <= Time.timeD && (best == null || e.due < best.due)) best = e;
				if (best == null) break;
				if (best.rate < 0f) invokes.Remove(best);
				else best.due += best.rate;
				if (best.target.destroyed) { invokes.Remove(best); continue; }
				Call(best.target, best.method, new object[0]);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (!IsLive(mb.go) || !mb.go.activeInHierarchy) {
				LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					LogException(e);
					Finish(co);
					return;
				}
				if (co.done) return;   // stopped from inside
				if (!moved) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.waitFor = y;
				co.waitFrame = frameCount;
				if (y is WaitForSeconds) co.resumeAt = Time.timeD + ((WaitForSeconds)y).seconds;
				return;
			}
			Finish(co);
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		/// <summary>
		/// Only WaitForSeconds and WWW are waited on here; any other yielded value, a Coroutine
		/// included, resumes on the next frame, unlike Unity, where yielding a Coroutine waits
		/// until that coroutine has finished.
		/// </summary>
		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || co.waitFrame >= frameCount) continue;
				object w = co.waitFor;
				if (w is WaitForSeconds && Time.timeD < co.resumeAt) continue;
				if (w is WWW && !((WWW)w).isDone) continue;
				Step(co);
			}
		}

		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)mb) Finish(co);
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj)
		{
			if (obj == null || destroyQueue.Contains(obj)) return;
			destroyQueue.Add(obj);
		}

		/// <summary>
		/// No OnDestroy message is sent here, neither to a destroyed MonoBehaviour nor to those on
		/// a destroyed GameObject, unlike Unity, which sends OnDestroy before removing them.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null) {
				if (IsLive(go) && go.activeInHierarchy) Deactivate(go);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				go.transform.parentT = null;
				MarkDestroyed(go);
			} else if (comp != null && !(comp is Transform)) {
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.enabledState) {
					mb.enabledState = false;
					Send(mb, "OnDisable");
				}
				comp.go.components.Remove(comp);
				Forget(comp);
			} else {
				// A Transform given to Destroy is only marked destroyed here and stays in its
				// object's component list, unlike Unity, which refuses to destroy a Transform and
				// logs an error.
				obj.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			gameObjects.Remove(go);
			foreach (Component c in go.components) Forget(c);
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null) return;   // mb == null is already true: it is marked destroyed
			behaviours.Remove(mb);
			ticking.Remove(mb);
			StopCoroutines(mb);
			CancelInvokes(mb, null);
		}
	}

	public static class Time
	{
		static readonly Stopwatch watch = Stopwatch.StartNew();
		internal static double timeD, levelLoadTime, unscaledTimeD;

		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get { return (float)unscaledTimeD; } }
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// The stopwatch starts when the Time class is first used, not when the program starts, and
		/// Reset does not restart it.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)watch.Elapsed.TotalSeconds; } }
		public static float timeSinceLevelLoad { get { return (float)(timeD - levelLoadTime); } }

		internal static void Advance(float unscaled)
		{
			deltaTime = unscaled * timeScale;
			timeD += deltaTime;
			unscaledTimeD += unscaled;
		}

		internal static void Reset()
		{
			timeD = 0;
			unscaledTimeD = 0;
			levelLoadTime = 0;
			deltaTime = 0;
			timeScale = 1f;
		}
	}

	/// <summary>
	/// Only these two keys exist here, unlike Unity's KeyCode, which has a member for every key and
	/// button.
	/// </summary>
	public enum KeyCode
	{
		Escape = 27,
		Menu = 319
	}

	public static class Input
	{
		static HashSet<KeyCode> queued = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static void QueueKey(KeyCode key) { queued.Add(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void BeginFrame()
		{
			down = queued;
			queued = new HashSet<KeyCode>();
		}
		internal static void EndFrame() { down.Clear(); }
		internal static void Clear()
		{
			queued.Clear();
			down.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { EngineLoop.LogError(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>
	/// Only a parameterless constructor is given here, so no message can be passed, unlike Unity's
	/// UnityException.
	/// </summary>
	public class UnityException : Exception { }
}
