/*
 * Draws an eight-direction outline by calling ApplyShadow once for each neighbouring offset,
 * skipping the centre.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Outline8 : ModifiedShadow
{
    public override void ModifyVertices(List<UIVertex> verts)
    {
        if (!IsActive())
        {
            return;
        }

        // The capacity holds the original plus eight copies.
        verts.Capacity = verts.Count * 9;
        int originalCount = verts.Count;
        int start = 0;
        for (int dx = -1; dx <= 1; dx++)
        {
            for (int dy = -1; dy <= 1; dy++)
            {
                if (dx != 0 || dy != 0)
                {
                    // Each pass shadows the block that was just appended. With n vertices, pass
                    // one covers 0..n and pass two n..2n. The unshadowed original ends up last, at
                    // 8n..9n.
                    int end = start + originalCount;
                    ApplyShadow(verts, effectColor, start, end, effectDistance.x * dx, effectDistance.y * dy);
                    start = end;
                }
            }
        }
    }
}
