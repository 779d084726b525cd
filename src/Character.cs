/*
 * Tilts an object about its X axis so that it faces the main camera's height and depth. Awake
 * looks up "Main Camera" once and caches its position, so the camera moving later has no effect.
 * Update then recomputes the pitch every frame from the object's current position.
 */
using UnityEngine;

public class Character : MonoBehaviour {

    private Transform myTransform;

    private Transform cameraTransform;
    private Vector3 cameraLine;
    Vector3 rotation;
    public void Awake()
    {
        myTransform = this.transform;
        cameraTransform = GameObject.Find("Main Camera").transform;
        cameraLine = cameraTransform.position;
        cameraLine.x = 0;
        // The Y and Z rotation are cleared once here; Update only ever rewrites X.
        rotation = myTransform.rotation.eulerAngles;
        rotation.y = 0;
        rotation.z = 0;
        myTransform.rotation = Quaternion.Euler(rotation);
    }

    // Update is called once per frame
    public void Update()
    {
        float y = (cameraLine.y - myTransform.position.y);
        float z = -1 * (cameraLine.z - myTransform.position.z);
        // Pitch in degrees from the vertical gap and the depth gap to the cached camera point. For
        // example, a camera 5 above and 5 in front gives atan2(5, 5) = 45 degrees.
        rotation.x = Mathf.Atan2(y, z) * 180 / Mathf.PI;
        myTransform.rotation = Quaternion.Euler(rotation);
    }
}
