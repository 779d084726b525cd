// Stand-in for Unity's Transform and RectTransform: the parent/child tree and plain position,
// rotation and scale values (world position = parent position + parent rotation * local position;
// scale does not move children).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPositionV = Vector3.zero;
		internal Quaternion localRotationV = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get { return localPositionV; } set { localPositionV = value; } }
		public Quaternion localRotation { get { return localRotationV; } set { localRotationV = value; } }

		public Vector3 position {
			// Parent scale is left out, unlike Unity, where a scaled parent also scales its
			// children's world positions.
			get { return parentT == null ? localPositionV : parentT.position + parentT.rotation * localPositionV; }
			set { localPositionV = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}
		public Quaternion rotation {
			get { return parentT == null ? localRotationV : parentT.rotation * localRotationV; }
			set { localRotationV = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			// Only position and rotation are kept here; localScale stays as it was, whereas Unity
			// also adjusts scale to keep the world scale.
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			EngineLoop.ActivityChanged(gameObject, wasActive);
		}

		public Transform GetChild(int index) { return children[index]; }

		// A direct child by name.
		public Transform FindChild(string n)
		{
			foreach (Transform c in children)
				if (c.gameObject.name == n) return c;
			return null;
		}

		public void Rotate(Vector3 eulers) { localRotationV = localRotationV * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}

	public class RectTransform : Transform { }
}
