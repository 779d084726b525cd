/*
 * Base for Shadow-style UI effects that work on a flat triangle vertex list. ModifyMesh reads the
 * mesh's vertex stream and passes it to the overridable ModifyVertices, then rebuilds the mesh
 * from the result. ApplyShadow appends copies of a vertex range and turns the originals into
 * offset, recoloured shadow vertices. The shadow therefore sits earlier in the list than the
 * copies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModifiedShadow : Shadow
{
    protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
    {
        UIVertex vertex;
        int neededCapacity = verts.Count + (end - start);
        if (verts.Capacity < neededCapacity)
        {
            verts.Capacity = neededCapacity;
        }
        for (int i = start; i < end; i++)
        {
            vertex = verts[i];
            verts.Add(vertex);

            Vector3 position = vertex.position;
            position.x += x;
            position.y += y;
            vertex.position = position;

            Color32 shadowColor = color;
            if (useGraphicAlpha)
            {
                // Shadow alpha is scaled by the source vertex alpha: 128 * 255 / 255 = 128, and a
                // vertex alpha of 0 gives 0.
                shadowColor.a = (byte)(shadowColor.a * verts[i].color.a / 255);
            }
            vertex.color = shadowColor;
            verts[i] = vertex;
        }
    }

    protected virtual void OnValidate()
    {
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> vertices = new List<UIVertex>();
        vh.GetUIVertexStream(vertices);
        ModifyVertices(vertices);
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertices);
    }

    /// <summary>
    /// The default leaves the vertices unchanged; subclasses such as Outline8 add their copies
    /// here.
    /// </summary>
    public virtual void ModifyVertices(List<UIVertex> verts)
    {
    }
}
