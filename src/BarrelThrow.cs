/*
 * Only holds settings: barrel and explosion prefabs, a transform and a speed.
 */
using UnityEngine;
public class BarrelThrow : MonoBehaviour {

    public GameObject prefabBarrel;
    public GameObject prefabExplosion;
    public Transform myTransform;

    public float speed;
}
