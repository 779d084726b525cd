/*
 * Singleton hub that holds every subsystem and the run's progress: Nivell, waves, ranking points,
 * drop percentages and timed perks. Awake keeps only the first instance and loads saved state,
 * running the offline coin calculation last because it needs mercenaries and enemy HP.
 * playerAttack sums hero damage for EnemyPool. On a boss kill EnemyPool calls levelIncrease or
 * resetLevel, while waveIncrease moves the header through each Nivell. prestige resets progress
 * across all subsystems.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour {
	public const int FacebookDiamondsForRequest = 50;

	public static GameController instance;
	
	[Header("Game Instances")]
	public EnemyPool enemyPool;
	public PlayerProgression playerProgression;
	public MercenaryControl mercenaryControl;
	public AbilitiesController abilitiesControl;
	public GenController worldGenerator;
	public RelicsController relicsController;
	public PrestigeController prestigeController;
	public EffectsController effectsController;
	public StatsController statsController;
	public DamageCalculator damageController;
	public SkyboxController skyController;
	public AchivementsController achivementController;
	public AmbientController ambientController;
	public TutorialController tutorialController;
	public FairyController fairyController;
	
	public UnityEngine.EventSystems.EventSystem eventSystem;

	/// <summary>
	/// Set by EnemyPool.eraseEnemy when a boss is removed without being killed.
	/// </summary>
	public bool isBossPendingToClear;
	public GenController.Biomes bossFailedBiome;
	public int bossFailedNum;

	public float RankingPoints;
	public UIBarraSocial uiBarraSocial;
	[HideInInspector]
	public int lateTutorial;

	[Header("Other References")]
	public Transform effectsParent;
	
	[Header("Characters")]
	public PlayerController[] characters;
	
	float generalDificulty = 1.5f;
	System.DateTime lastTimeInGame;
	/// <summary>
	/// Offline coins waiting to be claimed, persisted under "collect_coins" and cleared by
	/// awardCoinsToCollect and prestige.
	/// </summary>
	public double coinsToCollect;
	
	[HideInInspector]
	public string idFBToSend = string.Empty;
	
	[HideInInspector]
	public int timeForBoss = 30;
	[HideInInspector]
	public int bossCoinDrop = 100;
	[HideInInspector]
	public int generalCoinDrop = 100;
	[HideInInspector]
	public int offlineCoinDrop = 100;
	[HideInInspector]
	public float chanceForChest = 0.5f;
	[HideInInspector]
	public float allGoldDrop = 100;
    
	[HideInInspector]
	public int chanceTenTimesCoins=0;
	
	[HideInInspector]
	public int collectTimeLevel=0;

	[HideInInspector]
	public bool isTripleAtk=false;

	[HideInInspector]
	public System.DateTime tripleAtkStart;

	[HideInInspector]
	public bool isFairyRush=false;

	[HideInInspector]
	public System.DateTime fairyRushStart;

	/// <summary>
	/// Target of the previous attack; hitting it again sets setCritText in playerAttack.
	/// </summary>
	Enemy lastEnemy;
	
	public int levelForPrestige = 5;
	public int heroLevelForPrestige = 10;
	
	int waveNow = 0;
	bool isTingle = false;
	int nivellActual = 0;
	
	[HideInInspector]
	public int bronzeRank = 10000,silverRank=5000,goldRank=1000,masterRank=100;

	public bool tutorialOff;
	public bool autoPlay;
	public int timescale = 1;
	float timeAttack;
	bool hasChangedSpeed = false;

    /// <summary>
    /// Counts header advances within one Nivell, from 1 up to 3; levelIncrease and resetForPrestige
    /// set it back to 1.
    /// </summary>
    int increasedHeader = 1;

	/// <summary>
	/// Realtime of the last video; Update shows an interstitial once 600 s pass without a call to
	/// updateVideoTime.
	/// </summary>
	float lastVideoTime;

    public float GeneralDificulty
    {
        get
        {
            return generalDificulty;
        }
    }

    public int Wave
    {
        get
        {
            return waveNow;
        }
        set
        {
            waveNow = value;
        }
    }

    public bool IsTingle
    {
        get
        {
            return isTingle;
        }
        set
        {
            isTingle = value;
        }
    }

    public int Nivell
    {
        get
        {
            return nivellActual;
        }
        set
        {
            nivellActual = value;
        }
    }

    /// <summary>
    /// Hero DPS is the sum of damage * totalDamagePercentage / 100. The crit arrays hold three
    /// slots, so characters must have at most three entries.
    /// </summary>
    public void increaseStatDps()
    {
        float acum = 0;
        int[] auxCrit = new int[3];
        int[] auxCritDam = new int[3];
        int acumId = 0;
        foreach (PlayerController pc in characters)
        {
            acum += ((float)pc.damage * (pc.totalDamagePercentage / 100.0f));
            auxCrit[acumId] = (int)pc.criticalChance;
            auxCritDam[acumId] = (int)pc.criticalDamage;
            acumId++;
        }

        statsController.heroDps = acum;
        statsController.criticalChance = auxCrit;
        statsController.criticalDamage = auxCritDam;
    }
    public void increaseMercStatDps()
    {
        float acum = 0;
        for (int i = 0; i < mercenaryControl.mercenaries.Length; i++)
        {
            Mercenary merc = mercenaryControl.mercenaries[i].GetComponent<Mercenary>();
            // Mercenaries below level 1 add nothing.
            if (merc.levelMerc < 1)
                continue;

            // Both speed modifiers are percentages that shorten the attack time. For example,
            // timePerAttack 2 with modifiers 200 and 100 gives 2 / (2 * 1) = 1 s per attack.
            float atkTime = (merc.timePerAttack/((merc.attackSpeedModifier/100.0f) * (merc.relicAttackSpeedModifier/100.0f)));
            acum += (float)mercenaryControl.mercenaries[i].GetComponent<Mercenary>().damage * (mercenaryControl.mercenaries[i].GetComponent<Mercenary>().totalDamageModifier / 100.0f) / atkTime;
        }
        statsController.mercDps = acum;
    }

	/// <summary>
	/// The saved start time lets loadTripleAtk restore the perk after a restart.
	/// </summary>
	public void GoTripleAtk()
	{
		// Paid for by UIPerks.usePerk before it calls this.
		tripleAtkStart = System.DateTime.Now;
		God.gameStates.SaveState("tripleAtkStart", tripleAtkStart);
		isTripleAtk = true;
	}

	void loadTripleAtk()
	{
		tripleAtkStart = God.gameStates.LoadState<System.DateTime>("tripleAtkStart");
		// A default DateTime means no start was ever saved. A start older than 60 minutes leaves
		// the flag as it was.
		if(tripleAtkStart.Equals(default(System.DateTime)))
		{
			isTripleAtk = false;
			return;
		}
		if((System.DateTime.Now - tripleAtkStart).TotalMinutes<60){
			isTripleAtk = true;
		}
	}

	public void GoFairyRush()
	{
		// Paid for by UIPerks.usePerk before it calls this.
		fairyRushStart = System.DateTime.Now;
		God.gameStates.SaveState("fairyRushStart", fairyRushStart);
		isFairyRush = true;
	}

	void loadFairyRush()
	{
		// Follows the same rules as loadTripleAtk, under the fairy rush key.
		fairyRushStart = God.gameStates.LoadState<System.DateTime>("fairyRushStart");
		if(fairyRushStart.Equals(default(System.DateTime)))
		{
			isFairyRush = false;
			return;
		}
		if((System.DateTime.Now - fairyRushStart).TotalMinutes<60){
			isFairyRush = true;
		}
	}
	
	public void prestige(){
		
		SoundManager.playSound("prestige");
		
		
		// Past tutorial state 20 this is a real prestige for the current Nivell; earlier it runs
		// the tutorial variant and prestigeCount is not raised.
		if(tutorialController.tutorialState > 20 ){
			prestigeController.doPrestige(Nivell);
		}else{
			prestigeController.tutorialPrestige();	
		}
		
		
		effectsController.prestigeEffect();
		// Abilities are ended one second later through Invoke.
		Invoke("endAbilities",1);
		
		foreach(PlayerController pc in characters) {
			pc.prestige();
		}
		
		for(int i=0; i<mercenaryControl.mercenaries.Length; i++){
			// Mercenaries get a 1-based index, abilities a 0-based one.
			mercenaryControl.mercenaries[i].GetComponent<Mercenary>().prestige(i+1);
        }
		
		for(int i=0; i<abilitiesControl.abilities.Length; i++){
			abilitiesControl.abilities[i].prestige(i);
		}
		
		God.coins.resetCash();
		coinsToCollect = 0;
		God.gameStates.SaveState("collect_coins", coinsToCollect);
		lastTimeInGame = System.DateTime.Now;
		worldGenerator.resetWorld();
		// resetForPrestige sets Nivell to 0 before resetLevel saves it, so level 0 is stored.
		resetForPrestige();
		resetLevel();
		
		damageController.prestige();
		// Heroes keep their damage percentage until it is recalculated from what stays.
		foreach(PlayerController pc in characters) {
			pc.recalculateDamageModifier();
		}
		
		statsController.resetStats();
		
        if (tutorialController.tutorialState > 20)
        {
            statsController.prestigeCount++;
        }

        instance.achivementController.checkPrestige();
		
		statsController.saveStats();

		God.instance.ui.uiGlobal.uiGame.panelHeroes.GetComponent<UIHeroes>().updateData();
        God.instance.ui.uiGlobal.uiGame.panelMercenarios.GetComponent<UIMercenary>().updateData();
        God.instance.ui.uiGlobal.uiGame.panelReliquias.GetComponent<UIRelics>().updateData();
		effectsController.updateSkillsOpacity();
	}
	
	void endAbilities(){
		abilitiesControl.endAllAbilities();
	}
	
	public void playerAttack(){
		double damageAcum = 0;
		bool isCrit=false,setCritText=false,isCritGold=false;
		foreach(PlayerController pc in characters){
			if(pc.gameObject.activeSelf == false) { continue;}
			
			// isCritGold records whether any hero reported a crit during this attack.
			double heroDmg = pc.attack(ref isCrit);

			if (isCrit)
			{
                isCritGold= true;
			}

			damageAcum+=heroDmg;
		}

		// The target is read before the hit, since the hit may kill and remove it.
		Enemy targetEnemy = instance.enemyPool.giveMeEnemy();
		instance.enemyPool.hitCloseEnemy(damageAcum, isCritGold);

        if (targetEnemy != null)
        {
            if (targetEnemy == lastEnemy)
            {
                setCritText = true;
            }

            lastEnemy = targetEnemy;

            if(damageAcum != 0)
			instance.effectsController.numbersDamage(targetEnemy.transform,damageAcum,setCritText, isCritGold);

			// Damage counts toward stats only when there was a target, but it always feeds
			// accumulatedClicks.
			statsController.damageDone += (float)damageAcum;
        }

		effectsController.accumulatedClicks += (float)damageAcum;
	}

	public void updateVideoTime()
	{
		lastVideoTime = Time.realtimeSinceStartup;
	}

	void Update(){
		
		if(Input.GetKeyDown(KeyCode.Escape)){

            // Escape opens the exit popup only when no panel or popup is open; otherwise it closes
            // all of them.
            if(!God.instance.ui.uiGlobal.uiGame.isPanelOpen() && !God.instance.ui.uiPopups.isPopupActive())
            {
                God.instance.ui.uiPopups.uiExit.ShowExit();
            }else{
                God.instance.ui.uiGlobal.uiGame.HidePanel();
                God.instance.ui.uiPopups.hideEverything();
            }
		}

        if (Input.GetKeyDown(KeyCode.Menu) == true)
        {
            if (!God.instance.ui.uiGlobal.uiGame.isPanelOpen())
            {
                 God.instance.ui.uiPopups.uiOptions.ShowOptions();
            }
        }

		if(Time.realtimeSinceStartup - lastVideoTime > 600)
		{
			lastVideoTime = Time.realtimeSinceStartup;
			AdVideoManager.ShowInterstitialVideo();
		}
	}
	
	/// <summary>
	/// A true argument means focus came back, and offline earnings are computed from the saved
	/// time. Losing focus saves the time and schedules a notification if collectTimeLevel is above
	/// zero.
	/// </summary>
	void OnApplicationFocus(bool pauseStatus){
		// When focus comes back, offline earnings are calculated from the time saved when it left.
		if(pauseStatus){
			lastTimeInGame = God.gameStates.LoadState<DateTime>("lasttime_online");
			if(lastTimeInGame == default(DateTime)) {
				lastTimeInGame = System.DateTime.Now;
			}else{
				calculateRecollectMoney(lastTimeInGame);
			}
		}else{
			God.gameStates.SaveState("lasttime_online", System.DateTime.Now);
			if(collectTimeLevel > 0) {
				Notifications.createNotificationRecollectionEnding(collectTimeLevel * 60);
			}
		}
	}
	
	void Awake () {
		// A second GameController destroys its own GameObject, so the first instance survives
		// scene loads.
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		}
		instance = this;
		Application.targetFrameRate = 60;
		DontDestroyOnLoad(this.gameObject);
		
		// Both settings default to on and are written back, so the keys always exist as 0 or 1
		// afterwards.
		bool musicActive = PlayerPrefs.GetInt("musicActive", 1) == 1;
		bool soundActive = PlayerPrefs.GetInt("soundActive", 1) == 1;

		tutorialController.loadTutorialState();

        if (musicActive)
        {
           PlayerPrefs.SetInt("musicActive", 1);
        }
        else
        {
           PlayerPrefs.SetInt("musicActive", 0);
        }
        if (soundActive)
        {
           PlayerPrefs.SetInt("soundActive", 1);
        }
        else
        {
           PlayerPrefs.SetInt("soundActive", 0);
        }

        God.instance.ui.uiPopups.uiOptions.Load();

		God.coins = new CashFlow("goldcoins");
		God.diamonds = new CashFlow("diamonds");
		
		nivellActual = God.gameStates.LoadState<int>("level");
		
		RankingPoints = PlayerPrefs.GetFloat("RankingPoints", 0);
		
		damageController = new DamageCalculator();
		
		loadTripleAtk();
		loadFairyRush();

		enemyPool.updateEnemyHp();
		
		mercenaryControl.loadMercs();
		abilitiesControl.loadAbilities();
		relicsController.preLoadRelics();
		achivementController.preloadAchivements();
		abilitiesControl.updateAbilitiesStatus();
		statsController.initialize();
		statsController.loadStats();

		effectsController.updateSkillsOpacity();
		
		collectTimeLevel = PlayerPrefs.GetInt("collectTime",0);
		
		lastTimeInGame = God.gameStates.LoadState<DateTime>("lasttime_online");
		if(lastTimeInGame == default(DateTime)) {
			lastTimeInGame = System.DateTime.Now;
		}else{
			// Offline coins need the mercs and the enemy HP, so this runs after loadMercs and
			// updateEnemyHp.
			calculateRecollectMoney(lastTimeInGame);
		}

		Tracker.trackEvent("Application", "Start application", "Start application", 1);
	}
	
	void Start(){
		RenderSettings.fogColor = ambientController.ambientsRef[GenController.Biomes.Plain].fogColor;

		Invoke("gameServicesStart", 2.0f);
	}

	void gameServicesStart()
	{
		GameServicesBase.signInGames();
	}
	
	public void increaseCollectTime(){
		collectTimeLevel ++;
		PlayerPrefs.SetInt("collectTime",collectTimeLevel);	
	}
	
	void calculateRecollectMoney(System.DateTime lastConex) {
		TimeSpan difConex = DateTime.Now.Subtract(lastConex);
		double seconds = difConex.TotalSeconds;
		// Elapsed time is capped at collectTimeLevel hours. For example, level 2 allows at most
		// 7200 s, and level 0 gives no coins.
		if(seconds>(collectTimeLevel*3600)) {
			seconds = (collectTimeLevel*3600);
		}

        double mercDmgTotal = 0.0f;
		for(int i=0; i<mercenaryControl.mercenaries.Length; i++){
              Mercenary mercScript = mercenaryControl.mercenaries[i].GetComponent<Mercenary>();
              if(mercScript.levelMerc > 0)
              {
                 // Uses baseTimePerAttack, whereas increaseMercStatDps uses timePerAttack; both
                 // are divided by the same speed modifiers.
                 mercDmgTotal += mercScript.damage * (mercScript.totalDamageModifier/100f) * seconds / (mercScript.baseTimePerAttack/((mercScript.attackSpeedModifier/100f) * (mercScript.relicAttackSpeedModifier/100f)));
              }
		}
		
		// Total offline damage divided by one enemy's HP gives the number of kills, and each kill
		// pays one XP unit times the offline coin percentage. For example, 39000 damage against
		// 3900 HP gives 10 kills.
		double offlineCoins = (mercDmgTotal / enemyPool.getEnemyHp()) * this.playerProgression.getXpToGive(false) * (offlineCoinDrop / 100f);
		// New coins add to the stored amount, and the timestamp is saved so the same interval is
		// not paid twice.
		coinsToCollect = God.gameStates.LoadState<double>("collect_coins");
		coinsToCollect += offlineCoins;

		lastTimeInGame = System.DateTime.Now;		
		God.gameStates.SaveState("lasttime_online", System.DateTime.Now);
		God.gameStates.SaveState("collect_coins", coinsToCollect);
	}

	public void awardCoinsToCollect()
	{
		// Claiming at tutorial state 9 moves the tutorial on to state 10.
		if(tutorialController.tutorialState == 9)
		{
			tutorialController.setState(10);
			tutorialController.playState();
		}

		Tracker.trackEvent("Coins", "Coins collected", "Offline Coins", (long)coinsToCollect);

		// The double amount is passed as a float; it is then zeroed and the zero is saved.
		God.coins.awardCash((float)coinsToCollect, true);
		coinsToCollect = 0;
		God.gameStates.SaveState("collect_coins", coinsToCollect);
	}

	/// <summary>
	/// Returns Nivell and wave to 0 and recomputes enemy HP for Nivell 0.
	/// </summary>
	public void resetForPrestige(){
		Tracker.trackEvent("Prestige", "Reset for prestige", "Num_" + instance.statsController.prestigeCount, 1);

		nivellActual = 0;
		waveNow = 0;
		increasedHeader = 1;
		enemyPool.updateEnemyHp();
		
		God.instance.ui.uiGlobal.uiGame.uiHeader.nextLevel();

	}
	
	public void waveIncrease(){
		waveNow++;

        // The header advances each time the wave count passes another third of numOfWaves. With 9
        // waves, wave 4 passes 3 and wave 7 passes 6, after which increasedHeader is 3 and no more
        // advances happen that Nivell.
        if (increasedHeader < 3 && waveNow / (instance.worldGenerator.numOfWaves / 3.0f * increasedHeader) > 1)
        {
			God.instance.ui.uiGlobal.uiGame.uiHeader.GetComponent<UIHeader>().nextLevel();
			++increasedHeader;
		}
		
		statsController.saveStats();
		uiBarraSocial.UpdateData();
	}
	
 	/// <summary>
 	/// Restarts the waves without changing Nivell, refreshes the panels and saves Nivell.
 	/// </summary>
 	public void resetLevel(){
		waveNow = 0;

        God.instance.ui.uiGlobal.uiGame.panelHeroes.GetComponent<UIHeroes>().updateData();
        God.instance.ui.uiGlobal.uiGame.panelMercenarios.GetComponent<UIMercenary>().updateData();
        God.instance.ui.uiGlobal.uiGame.panelReliquias.GetComponent<UIRelics>().updateData();
		
		God.gameStates.SaveState("level", nivellActual);
	}
	
	public void levelIncrease(){
		
		God.gameStates.SaveState("lasttime_online" , DateTime.Now);
		
		Tracker.trackEvent("Level", "Level Complete", "Level_" + nivellActual, 1);
		
		// Points grow by the Nivell just completed, before the increment. For example, finishing 7
		// adds 7 and Nivell becomes 8.
		RankingPoints += nivellActual;

		GameServicesBase.sendScore((int)RankingPoints, "YOUR_LEADERBOARD_ID");

		// A stored profile id is sent with this single score and then cleared.
		if(string.IsNullOrEmpty(idFBToSend))
		{
			CloudScore.instance.SendScore((int)RankingPoints, string.Empty, 0, null);
		}else{
			CloudScore.instance.SendScore((int)RankingPoints, idFBToSend, 0, null);
			idFBToSend = string.Empty;
		}

		PlayerPrefs.SetFloat("RankingPoints",RankingPoints);
		nivellActual++;
		waveNow = 0;
		increasedHeader = 1;
        God.instance.ui.uiGlobal.uiGame.uiHeader.GetComponent<UIHeader>().setNewLevel();
		God.instance.ui.uiGlobal.uiGame.uiHeader.GetComponent<UIHeader>().nextLevel();

		effectsController.GoRankPoints();

        effectsController.checkNews();

        effectsController.updateSkillsOpacity();

        var panelHeroes = God.instance.ui.uiGlobal.uiGame.panelHeroes;
        var panelMercs = God.instance.ui.uiGlobal.uiGame.panelMercenarios;
        var panelRelics = God.instance.ui.uiGlobal.uiGame.panelReliquias;

        panelHeroes.GetComponent<UIHeroes>().updateData();
        panelMercs.GetComponent<UIMercenary>().updateData();
        panelRelics.GetComponent<UIRelics>().updateData();

		if(statsController.highestLevel < nivellActual){
			statsController.highestLevel = nivellActual;
		}

		achivementController.checkLevels();
		
		God.gameStates.SaveState("level", nivellActual);

        // Auto play repeats each level-up call until it returns false, so heroes, mercenaries and
        // abilities level as far as they can.
        if(autoPlay) {
          foreach(PlayerController pc in characters) {
             // Skips heroes that unlock above the new Nivell.
             if(pc.unlocksAtLevel > Nivell) { continue;}
             while(pc.levelUp()){};
          }
          for(int i=0; i<instance.mercenaryControl.mercenaries.Length; i++){
            while( instance.mercenaryControl.levelUpMerc(i) ) {};
          }
          for(int i=0; i<instance.abilitiesControl.abilities.Length; i++){
            while(instance.abilitiesControl.levelUpAbility(i)) {};
          }
        }
	}
	
}
