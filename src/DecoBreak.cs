/*
 * Base for decorations that play a break effect, then remove themselves.
 */
using UnityEngine;

public abstract class DecoBreak : MonoBehaviour {

	public abstract void decorBreak();
    public abstract void lateDestroy();
}
