/*
 * Sets this object's renderer sorting order, in the editor as well as at play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderOrder : MonoBehaviour
{

    public int renderOrder;
    void Start()
    {
        GetComponent<Renderer>().sortingOrder = renderOrder;
    }
}
