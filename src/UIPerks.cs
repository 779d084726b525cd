/*
 * Perks shop panel that lists diamond-priced perks and real-money diamond packs. updateData fills
 * both box lists on enable and after each purchase. usePerk pays through God.diamonds.spendCash
 * and, in its callback, applies the chosen perk, may advance the tutorial, then refreshes the
 * panel. onScroll and backToIdleFletxa animate the top and bottom scroll arrows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPerks : MonoBehaviour {

	[Header("General")]
	public Text currencyText;

	public List<UIBuyDiamondBox> boxesReal;
	public List<UIChangeDiamondBox> boxesChange;

	public RectTransform rectContent;

	[Header("Other")]
	public Animator fletxaTop;
	public Animator fletxaBoT;
	public ScrollRect scrollFletxes;

	void OnEnable(){
		updateData ();
	}

	/// <summary>
	/// perkNum 0 costs 150 per collect-time level step: collectTimeLevel 2 gives 150 × 3 = 450. Any
	/// perkNum outside 0 to 5 keeps the 600 default. These prices must match the ones shown in
	/// updateData.
	/// </summary>
	public void usePerk(int perkNum = 0){
		int price = 600;

		int level = (GameController.instance.collectTimeLevel + 1);
		 

		if (perkNum == 0) {
			price = 150 * level;
		}
		if (perkNum == 1) {
			price = 500;
		}
		if (perkNum == 2) {
			price = 200;
		}
		if (perkNum == 3) {
			price = 100;
		}
		if (perkNum == 4){
			price = 300;
		}
		if (perkNum == 5){
			price = 400;
		}

		// An active triple attack or fairy rush costs nothing and buys nothing.
		if ((perkNum == 4 && GameController.instance.isTripleAtk) || (perkNum == 5 && GameController.instance.isFairyRush)) {
			return;
		}

		// Every perk effect runs only inside the callback and only when success is true, so
		// nothing changes if the spend fails.
		God.diamonds.spendCash (price, delegate(bool success) {
			if(success){

				switch(perkNum){
					case 0:
						GameController.instance.increaseCollectTime();
                        Tracker.trackEvent("Perks", "Collect Time", "Collect Time", GameController.instance.Nivell);
						break;
					case 1:
						GameController.instance.worldGenerator.listBlocks[1].GetComponent<BlockGen>().enemies.SpawnUberChest();
                        Tracker.trackEvent("Perks", "Uber Chest", "Uber Chest", GameController.instance.Nivell);
                        God.instance.ui.uiGlobal.uiGame.HidePanel ();
						break;
					case 2:
						GameController.instance.abilitiesControl.endCooldowns();
                        Tracker.trackEvent("Perks", "Cooldowns", "Cooldowns", GameController.instance.Nivell);
                        God.instance.ui.uiGlobal.uiGame.HidePanel ();
						break;
					case 3:
						// If giveMeEnemy returns null, killNext is used instead. A boss that gets
						// killed also stops the boss timer.
						Enemy en = GameController.instance.enemyPool.giveMeEnemy();
						if(en == null){
							GameController.instance.enemyPool.killNext();
						}else{
							GameController.instance.enemyPool.killEnemy(en.gameObject, en.amIBoss);
							if(en.amIBoss){
								GameController.instance.effectsController.stopBossTimer();
							}
						}
                        Tracker.trackEvent("Perks", "Enemy Kill", "Enemy Kill", GameController.instance.Nivell);
                        God.instance.ui.uiGlobal.uiGame.HidePanel ();
						break;
					case 4:
                        Tracker.trackEvent("Perks", "Triple Attack", "Triple Attack", GameController.instance.Nivell);
                        GameController.instance.GoTripleAtk();
                        God.instance.ui.uiGlobal.uiGame.HidePanel ();
						break;
					case 5:
                        Tracker.trackEvent("Perks", "Fairies", "Fairies", GameController.instance.Nivell);
                        GameController.instance.GoFairyRush();
                        God.instance.ui.uiGlobal.uiGame.HidePanel ();
						break;

				}

				// Buying any perk while the tutorial waits at TUTO_GO_OPTIONS moves it to the next
				// step.
				if(GameController.instance.tutorialController.tutorialState == TutoState.TUTO_GO_OPTIONS)
				{
					GameController.instance.tutorialController.increaseState();
					GameController.instance.tutorialController.playState();					
				}

				SoundManager.playSound("diamonds");
				// Refreshing after the purchase updates the diamond count and the collect-time
				// price, which grows with the level.
				God.instance.ui.uiGlobal.uiGame.panelPerks.GetComponent<UIPerks>().updateData();

			}
		});

	}

	/// <summary>
	/// Every scroll event cancels and reschedules backToIdleFletxa, so it runs only 2 seconds after
	/// the last scroll. An arrow restarts "minifletxa" only when it isn't already in that state, so
	/// it doesn't replay from frame zero on each event.
	/// </summary>
	public void onScroll(){
		CancelInvoke ("backToIdleFletxa");
		Invoke ("backToIdleFletxa", 2f);

		if (fletxaTop.gameObject.activeSelf) {
			if (!fletxaTop.GetCurrentAnimatorStateInfo (0).IsName ("minifletxa")) {
				fletxaTop.Play ("minifletxa", 0, 0f);
			}
		}

		if (fletxaBoT.gameObject.activeSelf) {
			if (!fletxaBoT.GetCurrentAnimatorStateInfo (0).IsName ("minifletxa")) {
				fletxaBoT.Play ("minifletxa", 0, 0f);
			}
		}
	}

	void backToIdleFletxa(){

		// Both arrows are re-enabled first; then the one pointing past the nearer end is hidden.
		fletxaBoT.gameObject.SetActive (true);
		fletxaTop.gameObject.SetActive (true);

		// verticalNormalizedPosition runs from 0 at the bottom to 1 at the top. For example, 0.05
		// hides the bottom arrow and 0.95 hides the top one, while 0.5 keeps both.
		if (scrollFletxes.verticalNormalizedPosition <= 0.1f) {
			fletxaBoT.gameObject.SetActive (false);
		} else if (scrollFletxes.verticalNormalizedPosition >= 0.9f) {
			fletxaTop.gameObject.SetActive (false);
		}

		if (fletxaTop.gameObject.activeSelf) {
			fletxaTop.Play ("appear", 0, 0f);
		}
		if (fletxaBoT.gameObject.activeSelf) {
			fletxaBoT.Play ("appear", 0, 0f);
		}
	}

	public void updateData(){

		currencyText.text = NumberConvertor.formatNumber(God.diamonds.Get());

		string title01 = LocaleManager.getLiteral("_coin_collection", "x", GameController.instance.collectTimeLevel.ToString());

		// Example: an XP value of 2 and a generalCoinDrop of 150 give 15000 × 2 × 1.5 = 45000
		// coins shown in the title.
		float rainCoins = 15000f * GameController.instance.playerProgression.getXpToGive(true) * (GameController.instance.generalCoinDrop/100f);
		string title02 = LocaleManager.getLiteral("_make_it_rain", "x", NumberConvertor.formatNumber(rainCoins)) ;

		string title03 = LocaleManager.getLiteral("_end_cooldowns");
		string title04 = LocaleManager.getLiteral("_kill_monster");
		string title05 = LocaleManager.getLiteral("_triple_attack");
		string title06 = LocaleManager.getLiteral("_fairy_rush");

		string desc01 = LocaleManager.getLiteral("_coin_collection_desc");
		string desc02 = LocaleManager.getLiteral("_make_it_rain_desc");
		string desc03 = LocaleManager.getLiteral("_end_cooldowns_desc");
		string desc04 = LocaleManager.getLiteral("_kill_monster_desc");
		string desc05 = LocaleManager.getLiteral("_triple_attack_desc");
		string desc06 = LocaleManager.getLiteral("_fairy_rush_desc");

		// The prices are repeated here for display, and each one must equal the price charged in
		// usePerk.
		boxesChange[0].Init(title01, desc01, (150 * (GameController.instance.collectTimeLevel + 1)));
		boxesChange[1].Init(title02, desc02, 500);
		boxesChange[2].Init(title03, desc03, 200);
		boxesChange[3].Init(title04, desc04, 100);
		boxesChange[4].Init(title05, desc05, 300);
		boxesChange[5].Init(title06, desc06, 400);

		// Product IDs 0 to 5 map one to one onto boxesReal indices, so both box lists need at
		// least six entries.
		InAppBase.InAppProduct p1 = InAppBase.GetInstance().getProductByID(0);
		InAppBase.InAppProduct p2 = InAppBase.GetInstance().getProductByID(1);
		InAppBase.InAppProduct p3 = InAppBase.GetInstance().getProductByID(2);
		InAppBase.InAppProduct p4 = InAppBase.GetInstance().getProductByID(3);
		InAppBase.InAppProduct p5 = InAppBase.GetInstance().getProductByID(4);
		InAppBase.InAppProduct p6 = InAppBase.GetInstance().getProductByID(5);
		
		boxesReal[0].Init(p1);
		boxesReal[1].Init(p2);
		boxesReal[2].Init(p3);
		boxesReal[3].Init(p4);
		boxesReal[4].Init(p5);
		boxesReal[5].Init(p6);
	}



}
