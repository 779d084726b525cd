/*
 * Plays the Break2 animation if an Animator is set, then destroys this object half a second later.
 */
using UnityEngine;

public class TreeBreak2 : DecoBreak
{

    public Animator decoAnimator;

    public override void decorBreak()
    {
        if (decoAnimator != null)
        {
            decoAnimator.Play("Break2");
        }
        Invoke("lateDestroy", 0.5f);
    }

    public override void lateDestroy()
    {
        Destroy(this.gameObject);
    }
}
