using UnityEngine;

/// <summary>
/// The two UI roots, set in the inspector: the game screen and the popups.
/// </summary>
public class GameUI : MonoBehaviour {

	public UIGlobal uiGlobal;
	public UIPopups uiPopups;
}
