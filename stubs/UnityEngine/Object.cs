// Stand-in for Unity's UnityEngine.Object: names, Unity's "fake null" for destroyed objects,
// Instantiate (clones a GameObject tree with its components, pointing references into the
// original at the clones), Destroy (at the end of the frame), FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static long nextSeq;
		internal long seq = ++nextSeq;   // creation order
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { EngineLoop.QueueDestroy(obj); }
		/// <summary>
		/// This does nothing here, unlike Unity, which keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in EngineLoop.AllGameObjects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is T) return (T)(Object)c;
			}
			return null;
		}

		// Every caller clones a GameObject (a prefab).
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone((GameObject)original, position, rotation);
		}
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject go = original as GameObject;
			return (T)(Object)Clone(go, go.transform.position, go.transform.rotation);
		}

		static GameObject Clone(GameObject src, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject root = CloneTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			foreach (Component c in pairs) CopyFields(c, (Component)map[c], map);
			root.transform.position = position;
			root.transform.rotation = rotation;
			EngineLoop.ObjectCreated(root);
			return root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject dst = new GameObject(src.name, src.transform is RectTransform);
			dst.tag = src.tag;
			dst.activeSelfFlag = src.activeSelfFlag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPositionV = src.transform.localPositionV;
			dst.transform.localRotationV = src.transform.localRotationV;
			dst.transform.localScale = src.transform.localScale;
			if (parent != null) {
				dst.transform.parentT = parent;
				parent.children.Add(dst.transform);
			}
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour) ((Behaviour)n).enabledFlag = ((Behaviour)c).enabledFlag;
				dst.Attach(n);
				map[c] = n;
				pairs.Add(c);
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		// Every instance field of the component's own types (engine bookkeeping below them stays fresh).
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Array a = v as Array;
			if (a != null) {
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) nl.Add(Remap(x, map));
				return nl;
			}
			return v;
		}
	}
}
