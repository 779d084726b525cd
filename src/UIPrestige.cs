/*
 * Prestige confirmation popup. ShowPrestige pauses the game, fills the shard count and texts, then
 * animates in. doPrestige closes the popup and the game panel before calling
 * GameController.prestige. At TUTO_GO_PRESTIGE and TUTO_DO_PRESTIGE, opening or confirming also
 * moves the tutorial to its next step.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPrestige : MonoBehaviour {

	public Animator animPrestige;

	public Text prestigeShards;
	public Text description;
	public Text buttonText;

	public void HidePrestige(){
		Time.timeScale = 1;
		gameObject.SetActive(false);
		animPrestige.Play("idle");
	}

	public void ShowPrestige(){
		if (GameController.instance.tutorialController.tutorialState == TutoState.TUTO_GO_PRESTIGE)
		{
			GameController.instance.tutorialController.increaseState();
			GameController.instance.tutorialController.playState();					
		}
		
		// Time is paused before the texts are filled and the popup is shown; HidePrestige sets it
		// back to 1.
		Time.timeScale = 0;
		openPrestige();
		gameObject.SetActive(true);
		animPrestige.Play("PopupIn");
	}

	public void openPrestige(){

		// The comparison relies on the TutoState declaration order. Any state before
		// TUTO_3RD_PRESTIGE_FIGHT shows a fixed "10" instead of the computed shard count.
		if(GameController.instance.tutorialController.tutorialState < TutoState.TUTO_3RD_PRESTIGE_FIGHT){
			prestigeShards.text = "10";
		}else{
			prestigeShards.text = GameController.instance.prestigeController.getPrestigeShards().ToString();
		}

		description.text = LocaleManager.getLiteral("_prestige_description");
		buttonText.text = LocaleManager.getLiteral("_yes");
	}

	public void doPrestige(){
		if (GameController.instance.tutorialController.tutorialState == TutoState.TUTO_DO_PRESTIGE)
		{
			GameController.instance.tutorialController.increaseState();
			GameController.instance.tutorialController.playState();					
		}

		// The popup and panel are hidden, which resumes time, before prestige runs.
		HidePrestige();
		God.instance.ui.uiGlobal.uiGame.HidePanel();
		GameController.instance.prestige();
	}
}
