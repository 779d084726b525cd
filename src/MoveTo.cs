/*
 * Moves an object toward endpos at a fixed speed each frame. Options let it spin, aim at a point
 * in front of the target, keep its local x inside a range and face where it goes. With
 * destroyOnArrive, coming within 3 units ends the trip. Coins are awarded and parked inactive,
 * while enemies play a death animation and are killed through the enemy pool half a second later.
 * Other objects are parked inactive.
 */
using UnityEngine;
using System.Collections;

public class MoveTo : MonoBehaviour
{

	public bool alwaysInFront;
	public float marginError = 1f;
	public Vector3 endpos;
	public float speed;
	public bool rotating;
	public bool destroyOnArrive;
    public bool lookFront;
    public float neverGoBelow = -20;
    public float neverGoOver = 20;
	private Transform myTransform;
	private Coin coinScript;
	private Enemy enemyScript;
    private Animator animator;

	private Vector3 destination;
    private Vector3 clampedPos;

    // Use this for initialization
    void Start ()
	{
		myTransform = transform;
		coinScript = gameObject.GetComponent<Coin> ();
		enemyScript = gameObject.GetComponent<Enemy> ();
        // The Animator child is optional; without it an enemy is killed without playing the death
        // animation.
        if (transform.FindChild("Animator") != null)
            animator = myTransform.FindChild("Animator").GetComponent<Animator>();
    }

    /// <summary>
    /// Waits delayTime seconds, then asks the shared enemy pool to kill the enemy.
    /// </summary>
    IEnumerator killEnemy(GameObject enemy, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        GameController.instance.enemyPool.killEnemy(enemy, false);
    }

	// Update is called once per frame
	void Update ()
	{
        if (destroyOnArrive && distanceToTarget() < 3)
        {
            if (coinScript != null)
            {
                coinScript.awardCoin();
                // Parks the coin at its parent's origin at scale 0.7 before deactivating it.
                myTransform.localPosition = Vector3.zero;
                myTransform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                gameObject.SetActive(false);
                return;
            }
            else if (enemyScript != null)
            {
                if (animator != null)
                    animator.Play("Death");
                // Stops this Update so the delayed kill starts once; the coroutine still runs.
                enabled = false;
                StartCoroutine(killEnemy(gameObject, 0.5f));
                return;
            }
            else
            {

                myTransform.localPosition = Vector3.zero;
                    gameObject.SetActive(false);
            }
        }

        // Stops moving within marginError of endpos; the check uses endpos even when alwaysInFront
        // shifts the destination.
        if (distanceToTarget() < marginError) { return; }
        float step = speed * Time.deltaTime;

        if (rotating)
        {
            // Adds 30 degrees around z every frame, so the spin rate follows frame rate.
            myTransform.Rotate(new Vector3(0f, 0f, 30f));
        }
        destination = endpos;
        if (alwaysInFront)
        {
            // Aims marginError + 5 units short on z, which is 6 with the default margin.
            Vector3 tempTarget = destination;
            tempTarget.z -= (marginError + 5);
            destination = tempTarget;
        }
        myTransform.position = Vector3.MoveTowards(transform.position, destination, step);

        // Movement is in world space, but the clamp applies to local x, with a default range of
        // -20 to 20.
        if (myTransform.localPosition.x < neverGoBelow)
        {
            clampedPos = myTransform.localPosition;
            clampedPos.x = neverGoBelow;
            myTransform.localPosition = clampedPos;
        }
        else if (myTransform.localPosition.x > neverGoOver)
        {
            clampedPos = myTransform.localPosition;
            clampedPos.x = neverGoOver;
            myTransform.localPosition = clampedPos;
        }

        

        Vector3 look_at_target = destination - transform.position;

        if (lookFront)
        {
            transform.rotation = Quaternion.LookRotation(look_at_target);
        }
    }

	public float distanceToTarget ()
	{
		return (myTransform.position - endpos).magnitude;
	}
}
