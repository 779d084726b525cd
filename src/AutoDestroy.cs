using UnityEngine;

/// <summary>
/// Destroys its object timeToDie seconds after Start.
/// </summary>
public class AutoDestroy : MonoBehaviour
{
    public float timeToDie = .5f;
    // Use this for initialization
    void Start()
    {
        Invoke("lateDestroy", timeToDie);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void lateDestroy()
    {
        Destroy(this.gameObject);
    }
}
