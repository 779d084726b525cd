using UnityEngine;
//A simple class that enables you to set render order for particle systems from the editor.
//You can of course customize it to get it to set render order for other renderers as well.
[ExecuteInEditMode]
public class ParticleRenderOrder : MonoBehaviour
{
    //The render order you wish to set for the particle system
    public int renderOrder;

    // Use this for initialization
    void Start()
    {
        // ExecuteInEditMode applies the order in the editor as well.
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = renderOrder;
    }

}
