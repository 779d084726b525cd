/*
 * Hides its object timeToDie seconds after each enable; enabling it again restarts the countdown.
 */
using UnityEngine;
public class AutoDeactivate : MonoBehaviour {

    public float timeToDie;

    void OnEnable()
    {
        CancelInvoke("lateDestroy");
        Invoke("lateDestroy", timeToDie);
    }

    // Update is called once per frame
    void Update() { }

    void lateDestroy()
    {
        gameObject.SetActive(false);
    }
}
