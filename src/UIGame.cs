/*
 * Controls the heroes, mercenaries, relics and perks panels as a toggle group. Each Show method
 * first closes all four through HidePanel, then opens its own panel and plays the panel and button
 * animations. From tutorial state 20 on, it also narrows the camera viewport. Page views are
 * tracked, and checkTutorials runs after every change to set the tutorial highlight and advance
 * some tutorial states. The friends and options popups are forwarded to the global UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame : MonoBehaviour
{
	public GameObject panelHeroes;
	public GameObject panelMercenarios;
	public GameObject panelReliquias;
	public GameObject panelPerks;
	public GameObject panelSkills;
	public GameObject panelBoss;

	public UIHeader uiHeader;

	public UIHeroes uiHeroes;
	public UIMercenary uiMercenaries;
	public UIRelics uiRelics;
	public UIPerks uiPerks;

	public Animator animPanelHeroes;
	public Animator animButtonHeroes;

	public Animator animPanelMercenarios;
	public Animator animButtonMercenarios;

	public Animator animPanelReliquias;
	public Animator animButtonReliquias;

	public Animator animPanelStore;
	public Animator animButtonStore;

	public Camera mainCam;

	void OnEnable()
	{
		HidePanel();
	}

	public void HidePanel()
	{
		// OnEnable can call this before the game controller exists; the panels are left untouched
		// in that case.
		if (GameController.instance == null)
			return;

		// Only these four panels are closed; panelSkills and panelBoss are not changed here.
		panelHeroes.SetActive(false);
		panelMercenarios.SetActive(false);
		panelReliquias.SetActive(false);
		panelPerks.SetActive(false);

		animButtonHeroes.Play("idle");
		animButtonMercenarios.Play("idle");
		animButtonReliquias.Play("idle");
		animButtonStore.Play("idle");

		// Restores the full-screen viewport that opening a panel may have narrowed.
		mainCam.rect = new Rect(0, 0, 1, 1);

		Tracker.trackPageView("Close Panel");
		checkTutorials();
	}

	public bool isPanelOpen()
	{
		bool isOpen = true;
		return (panelHeroes.activeSelf || panelMercenarios.activeSelf || panelReliquias.activeSelf || panelPerks.activeSelf == isOpen);
	}

	public void ShowPanelHeroes()
	{
		 // Pressing the button of the open panel closes it. Otherwise the other panels are closed
		 // first, so only this one shows.
		 if (panelHeroes.activeSelf) {
			HidePanel ();
			animButtonHeroes.Play ("ButtonOut");
		}else{
			HidePanel();

			panelHeroes.SetActive(true);
			animPanelHeroes.Play("PanelIn");
			animButtonHeroes.Play("ButtonActive");

			// From tutorial state 20 on, the camera's viewport starts 22% up the screen while a
			// panel is open.
			if (GameController.instance.tutorialController.tutorialState >= 20)
				mainCam.rect = new Rect (0, 0.22f, 1, 1);
		}
		
		Tracker.trackPageView("Hero Panel");
		checkTutorials();
	}

	public void ShowPanelMercenarios()
	{
		if (panelMercenarios.activeSelf) {
			HidePanel ();
			animButtonMercenarios.Play ("ButtonOut");
		}else{
			HidePanel();

			panelMercenarios.SetActive(true);
			animPanelMercenarios.Play("PanelIn");
			animButtonMercenarios.Play("ButtonActive");

			if (GameController.instance.tutorialController.tutorialState >= 20)
				mainCam.rect = new Rect (0, 0.22f, 1, 1);
		}

		Tracker.trackPageView("Mercenary Panel");
		checkTutorials();
	}

	public void ShowPanelReliquias()
	{
		if (panelReliquias.activeSelf) {
			HidePanel ();
			animButtonReliquias.Play ("ButtonOut");
		}else{
			HidePanel();

			panelReliquias.SetActive(true);
			animPanelReliquias.Play("PanelIn");
			animButtonReliquias.Play("ButtonActive");

			if (GameController.instance.tutorialController.tutorialState >= 20)
				mainCam.rect = new Rect (0, 0.22f, 1, 1);
		}

		Tracker.trackPageView("Relics Panel");
		checkTutorials();
	}

	public void ShowPanelPerks()
	{
		if (panelPerks.activeSelf) {
			HidePanel ();
			animButtonStore.Play ("ButtonOut");
		}else{
			HidePanel();

			panelPerks.SetActive(true);
			// The perks panel uses the store animators.
			animPanelStore.Play("PanelIn");
			animButtonStore.Play("ButtonActive");

			if (GameController.instance.tutorialController.tutorialState >= 20)
				mainCam.rect = new Rect (0, 0.22f, 1, 1);
		}

		Tracker.trackPageView("Perks Panel");
		checkTutorials();
	}

	private void checkTutorials()
	{
		if (GameController.instance == null)
			return;

		// Runs twice per Show call, once inside HidePanel. States 11 and 17 still advance only one
		// step: at 11 the first call moves to 12, and the second call no longer matches.
		if ((panelHeroes.activeSelf || panelMercenarios.activeSelf || panelPerks.activeSelf) && 
		    (GameController.instance.tutorialController.tutorialState == 3 || GameController.instance.tutorialController.tutorialState == 5 || 
			 GameController.instance.tutorialController.tutorialState == 7 || GameController.instance.tutorialController.tutorialState == 12 ||
			 GameController.instance.tutorialController.tutorialState == 18))
			GameController.instance.tutorialController.uiTutorial.setBGDiamonds();
		else
			GameController.instance.tutorialController.uiTutorial.hideBGDiamonds();

		if (GameController.instance.tutorialController.tutorialState == 11 ||
			GameController.instance.tutorialController.tutorialState == 17)
		{
			GameController.instance.tutorialController.increaseState();
			GameController.instance.tutorialController.playState();
		}
	}

	public void ShowPause()
	{
		Tracker.trackPageView("Options Panel");
		God.instance.ui.uiPopups.uiOptions.ShowOptions();
	}

	public void ShowFriends()
	{
		Tracker.trackPageView("Friends Panel");
		God.instance.ui.uiPopups.uiFriends.ShowFriends();
	}
}
