/*
 * Shows a popup telling the player they lack coins or diamonds, and sends them on to the perks
 * shop. ShowPopup picks the icon and localized text for the currency kind, then plays the intro
 * animation. HidePopup and goToShop both end by setting Time.timeScale back to 1, deactivating the
 * object and resetting the animator to "idle".
 */
using UnityEngine;
using UnityEngine.UI;

public class UINoCurrency : MonoBehaviour {

	public Image coinsImage;
	public Image diamondsImage;
	public Text textDescription;

	public Animator animCurrency;

	private bool isDiamond = false;

	public void HidePopup(){
		Time.timeScale = 1;
		gameObject.SetActive(false);
		animCurrency.Play("idle");
	}

	public void goToShop() {

		// If the perks panel is closed, its scroll content is reset to y 0 and the panel is
		// opened. If it is already open, the panel is not reopened and the content only moves to y
		// 1110.
		if (!God.instance.ui.uiGlobal.uiGame.panelPerks.activeSelf) {

			Vector3 posicio = God.instance.ui.uiGlobal.uiGame.uiPerks.rectContent.localPosition;

			posicio.y = 0;
			God.instance.ui.uiGlobal.uiGame.uiPerks.rectContent.localPosition = posicio;

			God.instance.ui.uiGlobal.uiGame.ShowPanelPerks ();

		} else {
			
			Vector3 posicio = God.instance.ui.uiGlobal.uiGame.uiPerks.rectContent.localPosition;

			posicio.y = 1110;
			God.instance.ui.uiGlobal.uiGame.uiPerks.rectContent.localPosition = posicio;

		}

		HidePopup ();

	}

	public void ShowPopup(bool _isDiamond = false){
		isDiamond = _isDiamond;
		// Exactly one of the two icons is active at a time, chosen by the same flag that picks the
		// text key.
		coinsImage.gameObject.SetActive(!isDiamond);
		diamondsImage.gameObject.SetActive(isDiamond);

		if (isDiamond) {
			textDescription.text = LocaleManager.getLiteral ("_no_diamonds");
		} else {
			textDescription.text = LocaleManager.getLiteral ("_no_coins");
		}

		gameObject.SetActive(true);
		animCurrency.Play("PopupIn");
	}
}
