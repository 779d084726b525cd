using UnityEngine;

/// <summary>
/// Component with no fields or behaviour.
/// </summary>
public class UITienda : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
