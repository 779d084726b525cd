/*
 * Crossfades between two sky sprites. Setting hasToLerp fades sky1 from opaque to transparent over
 * two seconds. stopTransition then copies sky2's sprite into sky1, restores its opacity and loads
 * the next sprite from the sprites array into sky2.
 */
using UnityEngine;
public class SkyboxController : MonoBehaviour {
    public SpriteRenderer sky1;
    public SpriteRenderer sky2;
    public Sprite[] sprites;
    private int texturaActual = 1;
    public bool hasToLerp;
    private bool hasStoppedTransition = false;
    public float duration = 2f;
    private float timeActual;

	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
        if (hasToLerp)
        {
            // Runs once per transition to record the start time and schedule its end.
            if (!hasStoppedTransition)
            {
                timeActual = Time.time;
                Invoke("stopTransition", 2f);
                hasStoppedTransition = true;
            }

            sky1.color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), (Time.time - timeActual) / 2);
        }
	}

    void stopTransition()
    {

        hasToLerp = false;
        hasStoppedTransition = false;
        sky1.sprite = sky2.sprite;
        // Cycles through sprites; with three sprites the index goes 1, 2, 0, 1.
        texturaActual = texturaActual + 1;
        if (texturaActual >= sprites.Length)
        {
            texturaActual = 0;
        }
        sky1.color = Color.white;
        sky2.sprite = sprites[texturaActual];
    }
}
