// Stand-in for Unity's UnityEngine.UI: Graphic, Text, Image, Button, ScrollRect, Slider and the
// mesh effects (Shadow, VertexHelper, UIVertex). They keep their values and draw nothing.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public float value;
	}

	public class ScrollRect : UIBehaviour
	{
		public float verticalNormalizedPosition = 1f;
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	// Holds a plain triangle list.
	public class VertexHelper
	{
		readonly List<UIVertex> vertices = new List<UIVertex>();
		public void Clear() { vertices.Clear(); }
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			stream.AddRange(vertices);
		}
		public void AddUIVertexTriangleStream(List<UIVertex> verts) { vertices.AddRange(verts); }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance = new Vector2(1f, -1f);
		public bool useGraphicAlpha = true;

		// One shadow copy of every vertex, offset by effectDistance, drawn before the originals.
		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive()) return;
			List<UIVertex> verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);
			List<UIVertex> result = new List<UIVertex>();
			foreach (UIVertex v in verts) {
				UIVertex s = v;
				s.position = new Vector3(v.position.x + effectDistance.x, v.position.y + effectDistance.y, v.position.z);
				Color32 c = effectColor;
				if (useGraphicAlpha) c.a = (byte)(c.a * v.color.a / 255);
				s.color = c;
				result.Add(s);
			}
			result.AddRange(verts);
			vh.Clear();
			vh.AddUIVertexTriangleStream(result);
		}
	}
}
