/*
 * Holds the in-game panel controller for access from global UI code.
 */
using UnityEngine;

public class UIGlobal : MonoBehaviour
{
	public UIGame uiGame;
}
