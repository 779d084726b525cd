/*
 * Manages the abilities held in the inspector array, addressed by the index constants below. It
 * refuses to start an ability that is unavailable or already running, starts it, stamps a
 * wall-clock start time and saves each ability's level and start time. Once a second, Update works
 * out availability and remaining cooldown from that start time and then refreshes the skills UI,
 * so cooldowns keep counting while the game is closed. Ending an ability hides its object and
 * shows again every character whose level is above zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AbilitiesController : MonoBehaviour {

	/// <summary>
	/// These are indexes into abilities, so the inspector array must be ordered to match;
	/// saveAbility builds its storage keys from the same index.
	/// </summary>
	public const int OUTRUN = 0;
	public const int BLACKHOLE = 1;
	public const int WIPES = 2;
	public const int BIGHEROES = 3;
	public const int FLASHBACK = 4;
	public const int METAMORPH = 5;


	public GameObject prefabOutrun;
	public UISkills skillsUi;

	public Ability[] abilities;
	/// <summary>
	/// Time.time of the last status refresh. It starts at zero, so after the refresh in Start the
	/// next one comes once a second of game time has passed.
	/// </summary>
	float updateTime;

	[Header("General Data")]
	public int numberOfAbilities = 6;


	void Awake () {

	}
	
	void Start(){
		updateAbilitiesStatus();
	}

	void Update () {
		if (Time.time - updateTime > 1.0f) {
			updateTime = Time.time;
			updateAbilitiesStatus();
		}
	}


	public bool isAbilityActive(){
		foreach (Ability a in abilities) {
			if (a.isActive)
				return true;
		}
		return false;
	}


	public double getAbilityCost(int numAbility){


		// Both arguments are shifted by one: for ability index 2 at level 3, this asks for the
		// cost of level 4 of ability 3.
		return GameController.instance.playerProgression.getNextLevelAbilityCost(abilities[numAbility].level+1,numAbility+1);
	}

	public bool levelUpAbility(int numAbility){
		if (abilities[numAbility].level >= 10) // Maxim nivell abilitat
			return false;

		// The level only rises when the progression call accepts the same level+1 and index+1 pair
		// that getAbilityCost uses. The save comes after the increment, so the stored level is the
		// new one.
		if (GameController.instance.playerProgression.getAbilityXp(abilities[numAbility].level+1,numAbility+1)) {
			Tracker.trackEvent ("Abilities","Level Up",abilities [numAbility].name+"_Level:"+(abilities[numAbility].level+1),1);
			SoundManager.playSound ("levelup");
			abilities [numAbility].level++;
			abilities [numAbility].saveAbility (numAbility);
			return true;
		} else {
			return false;
		}
	}

	public void updateAbilitiesStatus(){
		foreach (Ability a in abilities) {
			// An ability is unavailable if the player level is below its unlock level, if its
			// owning character's object is hidden or if it has never been levelled. While
			// goOuturun has every character hidden, no ability can be used.
			if (a.unlocksAtLevel > GameController.instance.Nivell || !GameController.instance.characters[a.belongsToCharacter].gameObject.activeSelf || a.level==0){
				a.isAvailable = false;
			} else {
				// Remaining seconds come from wall-clock time: with a cooldown of 600 and a start
				// 590 s ago, the result is 10. The ability stays unavailable on this tick even
				// when the value reaches zero and becomes available on the next one-second
				// refresh.
				if (a.remainingCooldown > 0) {
					a.calculateTimes();
					a.remainingCooldown = (int) ( a.cooldown-( DateTime.Now - a.lastTimeStart).TotalSeconds );
					a.isAvailable = false;
				} else {
					a.isAvailable = true;
				}
			}
		}

		// The UI is refreshed once, after every ability's flags have been set.
		skillsUi.updateData ();
	}

	public void endCooldowns(){
		for (int i = 0; i < abilities.Length; i++) {
			abilities [i].remainingCooldown = 0;
			// Saved with no start time, so a restart does not bring the cooldown back.
			abilities [i].lastTimeStart = default(DateTime);
			abilities [i].saveAbility (i);
		}		
	}

	public void loadAbilities(){
		for (int i = 0; i < abilities.Length; i++) {
			abilities [i].loadAbility (i);
			// Uses the same formula as the status refresh. A start time saved as default is
			// replaced in loadAbility by now minus the cooldown, which gives a result of about
			// zero.
			abilities[i].remainingCooldown = (int) ( abilities[i].cooldown-( DateTime.Now - abilities[i].lastTimeStart).TotalSeconds );
		}
	}

	public void endAllAbilities(){
		for (int i = 0; i < abilities.Length; i++) {
			// Each running ability first runs its own endAbility, then the controller hides it,
			// shows the characters again and saves it.
			if (abilities[i].isActive){
				abilities[i].endAbility();
				endAbility(i);
			}
		}
	}

	public void endAbility(int numAbility){
		abilities[numAbility].isActive = false;
				abilities[numAbility].gameObject.SetActive(false);
		// Characters at level zero stay hidden; this loop undoes the hiding done in goOuturun.
		foreach(PlayerController c in GameController.instance.characters)
		{
			if (c.level>0)
				c.gameObject.SetActive(true);
		}
		abilities [numAbility].saveAbility (numAbility);
		
	}


	/// <summary>
	/// All the go methods follow one sequence: refuse if unavailable or already running, set the
	/// cooldown to full, mark the ability active, stamp the start time and save, count the use for
	/// stats and achievements, then show the object and start its component. The skills UI refresh
	/// happens before the state changes, so the new cooldown appears at the next one-second
	/// refresh.
	/// </summary>
	public void goMetamorph(){
		if (!abilities[METAMORPH].isAvailable)
			return;
		
		if (abilities[METAMORPH].isActive) {
			// no podem restaurar l'habilitat mentrestant
			return;
		}

		skillsUi.updateData ();
			abilities [METAMORPH].remainingCooldown = abilities [METAMORPH].cooldown;
			abilities [METAMORPH].isActive = true;
			abilities [METAMORPH].lastTimeStart = System.DateTime.Now;
			abilities [METAMORPH].saveAbility (METAMORPH);
			GameController.instance.statsController.abilitiesUsed++;
			GameController.instance.achivementController.checkAbilities();
			Tracker.trackEvent ("Abilities","Usage",abilities [METAMORPH].name,1);

		
		abilities[METAMORPH].gameObject.SetActive(true);
		abilities [METAMORPH].gameObject.GetComponent<MetamorphAbility>().startMetamorph ();

	}


	public void goMercs(){
		if (!abilities[WIPES].isAvailable)
			return;
		
		if (abilities[WIPES].isActive) {
			// no podem restaurar l'habilitat mentrestant
			return;
		}

		skillsUi.updateData ();
		abilities [WIPES].remainingCooldown = abilities [WIPES].cooldown;
		abilities [WIPES].isActive = true;
		abilities [WIPES].lastTimeStart = System.DateTime.Now;
		abilities [WIPES].saveAbility (WIPES);
		GameController.instance.statsController.abilitiesUsed++;
				GameController.instance.achivementController.checkAbilities();
		Tracker.trackEvent ("Abilities","Usage",abilities [WIPES].name,1);
		abilities[WIPES].gameObject.SetActive(true);
		abilities [WIPES].gameObject.GetComponent<WipesAbility>().startWipes ();

	}
	
	public void goBigHits(){
		if (!abilities[BIGHEROES].isAvailable)
			return;
		
		if (abilities[BIGHEROES].isActive) {
			// no podem restaurar l'habilitat mentrestant
			return;
		}

		skillsUi.updateData ();
		abilities [BIGHEROES].remainingCooldown = abilities [BIGHEROES].cooldown;
		abilities [BIGHEROES].isActive = true;
		abilities [BIGHEROES].lastTimeStart = System.DateTime.Now;
		abilities [BIGHEROES].saveAbility (BIGHEROES);
		GameController.instance.statsController.abilitiesUsed++;
				GameController.instance.achivementController.checkAbilities();
		Tracker.trackEvent ("Abilities","Usage",abilities [BIGHEROES].name,1);
		abilities[BIGHEROES].gameObject.SetActive(true);
		abilities [BIGHEROES].gameObject.GetComponent<BigHitsAbility>().startBighits ();

	}

	public void goFlashback(){
		if (!abilities[FLASHBACK].isAvailable)
			return;
		
		if (abilities[FLASHBACK].isActive) {
			// no podem restaurar l'habilitat mentrestant
			return;
		}

		skillsUi.updateData ();
		abilities [FLASHBACK].remainingCooldown = abilities [FLASHBACK].cooldown;
		abilities [FLASHBACK].isActive = true;
		abilities [FLASHBACK].lastTimeStart = System.DateTime.Now;
		abilities [FLASHBACK].saveAbility (FLASHBACK);
		GameController.instance.statsController.abilitiesUsed++;
				GameController.instance.achivementController.checkAbilities();
		Tracker.trackEvent ("Abilities","Usage",abilities [FLASHBACK].name,1);
		abilities[FLASHBACK].gameObject.SetActive(true);
		SoundManager.playSound("flashback");
		abilities [FLASHBACK].gameObject.GetComponent<FlashbackAbility>().startFlashback ();
	}

	public void goBlackHole(){
		if (!abilities[BLACKHOLE].isAvailable)
			return;

		if (abilities[BLACKHOLE].isActive) {
			// no podem restaurar l'habilitat mentrestant
			return;
		}

			SoundManager.playSound("black_hole");
			skillsUi.updateData ();
			abilities [BLACKHOLE].remainingCooldown = abilities [BLACKHOLE].cooldown;
			abilities [BLACKHOLE].isActive = true;
			abilities [BLACKHOLE].lastTimeStart = System.DateTime.Now;
			abilities [BLACKHOLE].saveAbility (BLACKHOLE);
			GameController.instance.statsController.abilitiesUsed++;
				GameController.instance.achivementController.checkAbilities();
			Tracker.trackEvent ("Abilities","Usage",abilities [BLACKHOLE].name,1);
			
			
			abilities[BLACKHOLE].gameObject.SetActive(true);
			// This one calls preWarmAbsorb instead of a start method, and its sound plays before
			// the UI refresh.
			abilities [BLACKHOLE].gameObject.GetComponent<AbsorbAbility>().preWarmAbsorb ();

		
	}

	public void goOuturun(){

		// Below tutorial state 18 the availability and already-active checks are skipped, so
		// Outrun starts even when it is locked or already running.
		if (GameController.instance.tutorialController.tutorialState >= 18){
			if (!abilities[OUTRUN].isAvailable)
				return;
			
			if (abilities[OUTRUN].isActive) {
				// no podem restaurar l'habilitat mentrestant
				return;
			}
		}

			SoundManager.playSound("outrun");
			skillsUi.updateData ();
			abilities [OUTRUN].remainingCooldown = abilities [OUTRUN].cooldown;
		// Hiding every character makes updateAbilitiesStatus mark all abilities unavailable until
		// endAbility shows the characters again.
		foreach(PlayerController c in GameController.instance.characters)
		{
			c.gameObject.SetActive(false);
		}
		    
			Tracker.trackEvent ("Abilities","Usage",abilities [OUTRUN].name,1);
			abilities [OUTRUN].isActive = true;
			abilities [OUTRUN].lastTimeStart = System.DateTime.Now;
			abilities [OUTRUN].saveAbility (OUTRUN);
			GameController.instance.statsController.abilitiesUsed++;
				GameController.instance.achivementController.checkAbilities();
			
			
			// Unlike the other abilities, Outrun only has its object shown; no component start
			// method is called.
			abilities[OUTRUN].gameObject.SetActive(true);
	
	}

	

}
