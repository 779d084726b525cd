/*
 * Runs the numbered tutorial as a state machine: tutorialState selects a case in playState(int),
 * which reveals buttons, moves a guide arrow, sets textTutorial and isSpawning, grants one-off
 * rewards and logs a tracker event. Many states poll the enemy pool and, until the current enemy
 * is a wall with the expected wallNum, reschedule playState after 0.1 s with Invoke and return, so
 * the state holds until that wall appears. Other states kill the current enemy and advance at once
 * through nextState, and some advance only when other code calls increaseState or setState and
 * then playState. Progress is written to PlayerPrefs only when state 22 completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour{
	/// <summary>
	/// Hidden in Start and revealed by the states, the first one in case 5; all are shown again in
	/// case 22 and in the default case.
	/// </summary>
	public GameObject[] abilityButtons;
	public GameObject[] panelButtons;
	public ScrollRect[] scrolls;
	public GameObject buttonMoney;
	public Button[] buttonPanels;
	public UITutorial uiTutorial;
	public Animator animDiamonds;
	/// <summary>
	/// Loaded from PlayerPrefs in loadTutorialState; 23 or more after completion, which lands in
	/// the default case.
	/// </summary>
	public int tutorialState;
	/// <summary>
	/// One-shot guards: these three keep the coin, diamond and fairy rewards in cases 9, 12 and 14
	/// from being granted twice if that case runs again.
	/// </summary>
	private bool tutorialReward8 = false;
	private bool tutorialReward9 = false;
	private bool tutorialReward12 = false;
	private bool invoke2 = false;
	private bool invoke4 = false;
	private bool invoke6 = false;
	private bool invoke14 = false;
	/// <summary>
	/// Both time-scale flags are set to true by several states and never set back to false in this
	/// class.
	/// </summary>
	public bool lowerTimeScale = false;
	public bool increaseTimeScale = false;
	public bool noTutorial;
	public GameObject arrowTutorial;
	/// <summary>
	/// The arrow's original local offset, reapplied after each reparent so the arrow sits at the
	/// same spot relative to each new button.
	/// </summary>
	private Vector3 arrowPos;

	/// <summary>
	/// -1 once the tutorial is finished; during it, usually the number of the state that set it,
	/// except cases 15, 21 and the skip path, which set 20.
	/// </summary>
	public int isSpawning = -1;
	public string textTutorial = string.Empty;

	private float timestart;
	private bool isMusicActive = true;
	private bool isSoundActive = true;

	/// <summary>
	/// Buttons are hidden before the state is loaded, so the default case for a completed tutorial
	/// can turn them back on.
	/// </summary>
	void Start(){
		foreach (GameObject item in abilityButtons) {
			item.SetActive (false);
		}
		foreach (GameObject item in panelButtons) {
			item.SetActive (false);
		}

		// Must be captured before loadTutorialState, because playState reparents the arrow and
		// would otherwise change this offset.
		arrowPos = arrowTutorial.transform.localPosition;

		loadTutorialState ();

		FindObjectOfType<ServerNotifications>().configurePushNotifications();
	}

	/// <summary>
	/// Music and sound flags are read before the wipe below, so cases 0 and 1 (or the skip) can write
	/// them back.
	/// </summary>
	public void loadTutorialState(){
		// A missing audio key defaults to 1, so sound and music count as on.
		isMusicActive = PlayerPrefs.GetInt ("musicActive", 1) == 1;
		isSoundActive = PlayerPrefs.GetInt ("soundActive", 1) == 1;
		tutorialState = PlayerPrefs.GetInt("tutorialState", 0);
		// State 0 (first run or no saved key) clears every PlayerPrefs key, including those other
		// classes store, such as StatsController's stats.
		if (tutorialState == 0) {
			PlayerPrefs.DeleteAll();
		}

		if (GameController.instance.tutorialOff) {
			// Cases 0 and 1 do not run, so the audio settings are written back here.
			PlayerPrefs.SetInt("musicActive", isMusicActive ? 1 : 0);
			PlayerPrefs.SetInt("soundActive", isSoundActive ? 1 : 0);
			textTutorial = LocaleManager.getLiteral ("tutorial_10_0");
			isSpawning = 20;
			// Jumps to the final polling state, which waits for wall 20 before unlocking
			// everything.
			tutorialState = 22;
		}

		playState (tutorialState);
	}

	/// <summary>
	/// This is only called when the tutorial ends, so progress partway through is
	/// not persisted.
	/// </summary>
	public void saveTutorialState(){
		PlayerPrefs.SetInt("tutorialState", tutorialState);
	}

	/// <summary>
	/// Re-runs the current tutorialState; the polling Invoke calls and the chained transitions
	/// target this overload.
	/// </summary>
	public void playState(){
		playState(tutorialState);
	}

	/// <summary>
	/// Only stores the state; the caller must call playState to run it, as case 15 does.
	/// </summary>
	public void setState(int _state){
		tutorialState = _state;
	}

	/// <summary>
	/// Unlike nextState, this does not run the new state.
	/// </summary>
	public void increaseState(){
		tutorialState++;
	}

	/// <summary>
	/// Runs the next state within the same call, so a transition case finishes its own remaining
	/// lines only after the next state has run or scheduled its poll.
	/// </summary>
	private void nextState(){
		tutorialState++;
		playState ();
	}

	/// <summary>
	/// Acts only when one of the three panels is open: it closes all three, sets the panel buttons'
	/// animators to idle and restores the camera viewport to the full screen.
	/// </summary>
	private void closePanels(){
		if (God.instance.ui.uiGlobal.uiGame.panelHeroes.activeSelf || God.instance.ui.uiGlobal.uiGame.panelMercenarios.activeSelf || God.instance.ui.uiGlobal.uiGame.panelPerks.activeSelf) {
			God.instance.ui.uiGlobal.uiGame.panelHeroes.SetActive (false);
			God.instance.ui.uiGlobal.uiGame.panelMercenarios.SetActive (false);
			God.instance.ui.uiGlobal.uiGame.panelPerks.SetActive (false);
			God.instance.ui.uiGlobal.uiGame.animButtonHeroes.Play ("idle");
			God.instance.ui.uiGlobal.uiGame.animButtonMercenarios.Play ("idle");
			God.instance.ui.uiGlobal.uiGame.animButtonStore.Play ("idle");
			God.instance.ui.uiGlobal.uiGame.mainCam.rect = new Rect (0f, 0f, 1f, 1f);
		}
	}

	public void playState(int state){
		switch (state) {
		case 0:
			textTutorial = LocaleManager.getLiteral ("tutorial_0_0");
			isSpawning = 0;
			// Scroll views stay disabled until case 22 enables them again.
			foreach (ScrollRect item in scrolls) {
				item.enabled = false;
			}																
			// Writes the audio flags back because state 0 follows the DeleteAll in
			// loadTutorialState.
			if(isMusicActive){
				PlayerPrefs.SetInt("musicActive", 1);
			}else{
				PlayerPrefs.SetInt("musicActive", 0);
			}
			if(isSoundActive){
				PlayerPrefs.SetInt("soundActive", 1);
			}else{
				PlayerPrefs.SetInt("soundActive", 0);
			}
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_0", 1);
			break;
		case 1:
			
			// Uses the enemy from giveMeEnemy directly; a null result would throw at e.gameObject.
			Enemy e = GameController.instance.enemyPool.giveMeEnemy ();
			GameController.instance.enemyPool.killEnemy (e.gameObject, e.amIBoss);

			if(isMusicActive){
				PlayerPrefs.SetInt("musicActive", 1);
			}else{
				PlayerPrefs.SetInt("musicActive", 0);
			}
			if(isSoundActive){
				PlayerPrefs.SetInt("soundActive", 1);
			}else{
				PlayerPrefs.SetInt("soundActive", 0);
			}

			textTutorial = LocaleManager.getLiteral ("tutorial_0_1");
			isSpawning = 1;
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_1", 1);
			break;
		case 2:
			// Waits for any wall, kills it and moves on to state 3 in the same call.
			e = GameController.instance.enemyPool.giveMeEnemy();
			if (e == null || !e.amIWall) {
				Invoke ("playState", 0.1f);
				return;
			}
			else{
				GameController.instance.enemyPool.killEnemy (e.gameObject, e.amIBoss);
				textTutorial = LocaleManager.getLiteral ("tutorial_0_2");
				isSpawning = 2;
				Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_2", 1);
				nextState ();
			}
			break;
		case 3:
			e = GameController.instance.enemyPool.giveMeEnemy ();
			// Waits for wall 2, grants 200 coins and points the arrow at the first panel button;
			// there is no nextState, so the state stays 3 until other code advances it.
			if (e == null || !e.amIWall || e.wallNum!=2) {
				Invoke ("playState", 0.1f);
				return;
			}
			else{
				panelButtons [0].SetActive (true);
				God.coins.awardCash(200, false);
				arrowTutorial.transform.SetParent (buttonPanels [0].transform);
				arrowTutorial.transform.localPosition = arrowPos;
				arrowTutorial.SetActive (true);
				lowerTimeScale = true;
				Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_3", 1);
			}

			break;
		// increaseTimeScale is set after nextState returns, so it is set after state 5 has run or
		// scheduled its poll.
		case 4:
			e = GameController.instance.enemyPool.giveMeEnemy();
			GameController.instance.enemyPool.killEnemy (e.gameObject, e.amIBoss);
			buttonPanels[0].interactable = false;
			uiTutorial.hideTutorialText();
			arrowTutorial.SetActive (false);
			textTutorial = LocaleManager.getLiteral("tutorial_1_0");
			isSpawning = 4;
			God.instance.ui.uiGlobal.uiGame.HidePanel ();
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_4", 1);
			nextState ();
			increaseTimeScale = true;
			break;
		case 5:
			e = GameController.instance.enemyPool.giveMeEnemy ();
			if (e == null || !e.amIWall || e.wallNum!=4) {
				Invoke ("playState", 0.1f);
				return;
			}
			else{
				closePanels ();
				// Uses the same text key as case 4.
				textTutorial = LocaleManager.getLiteral ("tutorial_1_0");
				isSpawning = 5;
				abilityButtons [0].SetActive (true);
				buttonPanels[0].interactable = true;
				arrowTutorial.transform.SetParent (buttonPanels [0].transform);
				arrowTutorial.transform.localPosition = arrowPos;
				arrowTutorial.SetActive (true);
				lowerTimeScale = true;
				Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_5", 1);
			}

			break;
		case 6:
			e = GameController.instance.enemyPool.giveMeEnemy();
			GameController.instance.enemyPool.killEnemy (e.gameObject, e.amIBoss);
			buttonPanels[0].interactable = false;
			textTutorial = LocaleManager.getLiteral("tutorial_2_0");
			isSpawning = 6;
			uiTutorial.hideTutorialText();
			arrowTutorial.SetActive (false);
			God.instance.ui.uiGlobal.uiGame.HidePanel ();
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_6", 1);
			nextState ();
			increaseTimeScale = true;
			break;
		case 7:
			e = GameController.instance.enemyPool.giveMeEnemy ();
			if (e == null || !e.amIWall || e.wallNum!=6) {
				Invoke ("playState", 0.1f);
				return;
			}
			else{
				closePanels ();
				panelButtons [1].SetActive (true);
				arrowTutorial.transform.SetParent (buttonPanels [1].transform);
				arrowTutorial.transform.localPosition = arrowPos;
				arrowTutorial.SetActive (true);
				lowerTimeScale = true;
				Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_7", 1);
			}

			break;
		// Same pattern as case 4 for the second panel button: kill, disable it, hide the panel,
		// advance to 9.
		case 8:
			e = GameController.instance.enemyPool.giveMeEnemy();
			GameController.instance.enemyPool.killEnemy (e.gameObject, e.amIBoss);
			uiTutorial.hideTutorialText();
			arrowTutorial.SetActive (false);
			buttonPanels[1].interactable = false;
			God.instance.ui.uiGlobal.uiGame.HidePanel ();
			textTutorial = LocaleManager.getLiteral("tutorial_3_0");
			isSpawning = 8;
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_8", 1);
			nextState ();
			increaseTimeScale = true;
			break;
		case 9:
			e = GameController.instance.enemyPool.giveMeEnemy ();
			if (e == null || !e.amIWall || e.wallNum!=8) {
				Invoke ("playState", 0.1f);
				return;
			}
			else{
				closePanels ();
				// coinsToCollect is set to 1 only on the first pass through this branch.
				if (!tutorialReward8) {
					GameController.instance.coinsToCollect = 1;
					tutorialReward8 = true;
				}
				arrowTutorial.transform.SetParent (buttonMoney.transform);
				arrowTutorial.transform.localPosition = arrowPos;
				// The arrow's rotation is reset here and in case 11 when it moves to the money
				// button and the fourth panel button.
				arrowTutorial.transform.localRotation = Quaternion.identity;
				arrowTutorial.SetActive (true);
				// Both panel buttons are disabled so the money button is the only target the arrow
				// marks.
				buttonPanels[0].interactable = false;
				buttonPanels[1].interactable = false;
				Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_9", 1);
				lowerTimeScale = true;
			}
			break;
		// Advances to 11 without setting either time-scale flag.
		case 10:
			e = GameController.instance.enemyPool.giveMeEnemy();
			GameController.instance.enemyPool.killEnemy (e.gameObject, e.amIBoss);
			textTutorial = LocaleManager.getLiteral("tutorial_3_1");
			isSpawning = 10;
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_10", 1);
			nextState ();
			break;
		case 11:
			e = GameController.instance.enemyPool.giveMeEnemy ();
			if (e == null || !e.amIWall || e.wallNum!=10) {
				Invoke ("playState", 0.1f);
				return;
			}
			else{
				closePanels ();
				// panelButtons are revealed in the order 0, 1, 3 and later 2 in case 20.
				panelButtons [3].SetActive (true);
				arrowTutorial.transform.SetParent (buttonPanels [3].transform);
				arrowTutorial.transform.localPosition = arrowPos;
				arrowTutorial.transform.localRotation = Quaternion.identity;
				arrowTutorial.SetActive (true);
				Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_11", 1);
			}
			break;
		// No nextState: awards 150 diamonds once and shows the diamond background, then waits for
		// other code to advance.
		case 12:
			if (!tutorialReward9) {
				arrowTutorial.SetActive (false);
				God.diamonds.awardCash (150, true);
				animDiamonds.Play ("VideoDiamonds");
				tutorialReward9 = true;
			}
			uiTutorial.setBGDiamonds ();
			uiTutorial.setTutorialText ("tutorial_3_2");
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_12", 1);
			break;
		case 13:
			uiTutorial.hideBGDiamonds ();
			uiTutorial.hideTutorialText ();
			e = GameController.instance.enemyPool.giveMeEnemy();
			// If the pool returns no enemy, killNext is called instead of killing a specific
			// enemy.
			if (e == null) GameController.instance.enemyPool.killNext ();
			else GameController.instance.enemyPool.killEnemy (e.gameObject, e.amIBoss);
			buttonPanels[3].interactable = false;
			textTutorial = LocaleManager.getLiteral("tutorial_5_0");
			isSpawning = 13;
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_13", 1);
			nextState ();
			God.instance.ui.uiGlobal.uiGame.HidePanel ();
			break;
		case 14:
			// Waits for wall 13 and launches a fairy once; the state stays 14 until advanced from
			// outside.
			e = GameController.instance.enemyPool.giveMeEnemy ();
			if (e == null || !e.amIWall || e.wallNum!=13) {
				Invoke ("playState", 0.1f);
				return;
			}
			else{
				if (!tutorialReward12) {
					GameController.instance.fairyController.launchFairy (2);
					tutorialReward12 = true;
					increaseTimeScale = true;
				}
				Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_14", 1);
			}
			break;
		// setState(22) followed by playState skips states 16 to 21; case 22 then polls for wallNum
		// 20, matching the isSpawning value set here.
		case 15:
			e = GameController.instance.enemyPool.giveMeEnemy();
			GameController.instance.enemyPool.killEnemy (e.gameObject, e.amIBoss);
			textTutorial = LocaleManager.getLiteral("tutorial_6_0");
			isSpawning = 20;
			God.instance.ui.uiGlobal.uiGame.HidePanel ();
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_15", 1);
			setState (22);
			playState ();
			break;
		// Waits for wall 15, then advances to 17, which only logs a tracker event.
		case 16:
			e = GameController.instance.enemyPool.giveMeEnemy ();
			if (e == null || !e.amIWall || e.wallNum!=15) {
				Invoke ("playState", 0.1f);
				return;
			}
			else{
				closePanels ();
				lowerTimeScale = true;
				buttonPanels[3].interactable = false;
				buttonPanels[1].interactable = false;
				arrowTutorial.transform.SetParent (buttonPanels [0].transform);
				arrowTutorial.transform.localPosition = arrowPos;
				arrowTutorial.SetActive (true);
				Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_16", 1);
				nextState ();
			}

			break;
		case 17:
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_17", 1);

			break;
		// Two texts are shown: a tutorial text set on uiTutorial and textTutorial from a different
		// key.
		case 18:
			arrowTutorial.SetActive (false);
			uiTutorial.setTutorialText ("tutorial_8_0");
			textTutorial = LocaleManager.getLiteral ("tutorial_9_0");
			isSpawning = 18;
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_18", 1);
			break;
		case 19:
			uiTutorial.hideTutorialText ();
			uiTutorial.hideBGDiamonds ();
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_19", 1);
			break;
		// Waits for wall 18, locks panel buttons 0, 1 and 3 and reveals panelButtons[2] with the
		// arrow on it.
		case 20:
			e = GameController.instance.enemyPool.giveMeEnemy ();
			if (e == null || !e.amIWall || e.wallNum!=18) {
				Invoke ("playState", 0.1f);
				return;
			}
			else{
				buttonPanels[0].interactable = false;
				buttonPanels[3].interactable = false;
				buttonPanels[1].interactable = false;
				panelButtons [2].SetActive (true);
				arrowTutorial.transform.SetParent (buttonPanels [2].transform);
				arrowTutorial.transform.localPosition = arrowPos;
				arrowTutorial.SetActive (true);
				Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_20", 1);
			}
			break;
		// Sets isSpawning to 20 and advances to 22, which waits for wall 20.
		case 21:
			e = GameController.instance.enemyPool.giveMeEnemy();
			GameController.instance.enemyPool.killEnemy (e.gameObject, e.amIBoss);
			increaseTimeScale = true;
			arrowTutorial.SetActive (false);
			textTutorial = LocaleManager.getLiteral("tutorial_10_0");
			isSpawning = 20;
			Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_21", 1);
			nextState ();
			break;
		// Final state: once wall 20 appears, it unlocks every button and scroll view, clears
		// isSpawning and hides the arrow.
		case 22:
			e = GameController.instance.enemyPool.giveMeEnemy ();
			if (e == null || !e.amIWall || e.wallNum!=20) {
				Invoke ("playState", 0.1f);
				return;
			}
			else{
				isSpawning = -1;
				uiTutorial.hideTutorialText ();
				foreach (GameObject item in abilityButtons) {
					item.SetActive (true);
				}
				foreach (GameObject item in panelButtons) {
					item.SetActive (true);
				}
				foreach (Button item in buttonPanels ) {
					item.interactable = true;
				}

				foreach (ScrollRect item in scrolls) {
					item.enabled = true;
				}
				arrowTutorial.SetActive (false);
				Tracker.trackEvent ("Tutorial", "State Reached", "State Reached_22", 1);
				Tracker.trackEvent ("Tutorial", "Tutorial End", "Tutorial End", 1);
				// The increment comes before the save so the stored value is 23; saving 22 would
				// make the next launch wait for wall 20 again.
				increaseState ();
				saveTutorialState ();
			}
			break;
		// Reached for saved states past 22; turns all buttons back on without polling or tracking.
		default:
			foreach (GameObject item in abilityButtons) {
				item.SetActive (true);
			}
			foreach (GameObject item in panelButtons) {
				item.SetActive (true);
			}
			foreach (Button item in buttonPanels ) {
				item.interactable = true;
			}
			break;
		}
	}
}
