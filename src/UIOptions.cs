/*
 * Options popup that keeps music and sound on/off flags, persists them in PlayerPrefs as 1 or 0,
 * and applies them to SoundManager and to the cross icons. Load must run first so the flags match
 * the saved values, which default to 1 (on) when no key exists. ShowOptions pauses the game with
 * timeScale 0 after hiding the game panel; HideOptions resumes it.
 */
using UnityEngine;

public class UIOptions : MonoBehaviour {

	public Animator animOptions;

	public GameObject musicCross;
	public GameObject soundCross;

	bool isMusicActive = true;
	bool isSoundActive = true;

	public void Load(){
		// Any stored value other than 1 reads as off.
		isMusicActive = (PlayerPrefs.GetInt ("musicActive", 1) == 1) ? true : false;
		isSoundActive = (PlayerPrefs.GetInt ("soundActive", 1) == 1) ? true : false;

		changeMusic ();
		changeSound ();

	}

	/// <summary>
	/// The cross is shown while sound is off, so the icon always mirrors the flag just applied to
	/// SoundManager.
	/// </summary>
	public void changeSound(){
		soundCross.SetActive(!isSoundActive);
		if (isSoundActive) {
			SoundManager.enableSound ();
		} else {
			SoundManager.disableSound ();
		}
	}

	public void changeMusic(){
		musicCross.SetActive(!isMusicActive);
		if (isMusicActive) {
			SoundManager.enableMusic ();
		} else {
			SoundManager.disableMusic ();
		}
	}

	public void rateUsButton(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.melrotia.triple_tap_attack");
	}
	public void moreFromUsButton(){
		Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789&hl=en");
	}

	public void openWebView(){
	}

	/// <summary>
	/// The perks panel opens before the options close; closing also sets timeScale back to 1.
	/// </summary>
	public void shop(){
		God.instance.ui.uiGlobal.uiGame.ShowPanelPerks ();
		HideOptions ();
	}

	/// <summary>
	/// The flag is flipped, saved, then applied, so the saved preference and the live state stay
	/// equal.
	/// </summary>
	public void toggleMusic(){
		isMusicActive = !isMusicActive;

		if (isMusicActive) {
			PlayerPrefs.SetInt ("musicActive", 1);
		} else {
			PlayerPrefs.SetInt ("musicActive", 0);
		}

		changeMusic ();
	}

	public void toggleSound(){
		isSoundActive = !isSoundActive;

		if (isSoundActive) {
			PlayerPrefs.SetInt ("soundActive", 1);
		} else {
			PlayerPrefs.SetInt ("soundActive", 0);
		}

		changeSound ();
	}

	public void HideOptions(){
		Time.timeScale = 1;
		gameObject.SetActive(false);
		animOptions.Play("idle");
	}

	public void ShowOptions(){
		God.instance.ui.uiGlobal.uiGame.HidePanel ();

		Time.timeScale = 0;
		gameObject.SetActive(true);
		animOptions.Play("PopupIn");
	}




}
