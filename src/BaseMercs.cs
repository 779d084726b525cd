/*
 * Breaks any decoration tagged "Decorations" that carries a DecoBreak component when it enters
 * this trigger, and plays the mercenary's strike animation unless the appear animation is still
 * running.
 */
using UnityEngine;
public class BaseMercs : MonoBehaviour {

    public Animator animMerc;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Decorations")
        {
            DecoBreak db = other.gameObject.GetComponent<DecoBreak>();
            if(db!= null)
            {
                db.decorBreak();
                if (!animMerc.GetCurrentAnimatorStateInfo(0).IsName("appear"))
                {
                    animMerc.Play("strike");
                }
            }
        }
    }
}
