/*
 * Holds the state of one ability, meaning its level, flags, timing and modifiers, while subclasses
 * supply the ending and power behaviour. Update ends an active ability once Time.time passes
 * timeStart plus duration. Level and last start time are stored under keys built from the
 * ability's array index.
 */
using UnityEngine;

public abstract class Ability : MonoBehaviour {

	public string name;

	public int level;
	public bool isAvailable;
	public bool isActive;

	public float baseDuration;
	public float timeStart;
	public int baseCooldown;
	public int remainingCooldown;
	public System.DateTime lastTimeStart;
	public int belongsToCharacter;
	public int unlocksAtLevel;
	public int cooldown;
	public float duration;
	public int durationModifier;
	public int cooldownModifier;

	public int powerModifier = 100;

	public abstract void endAbility();
	public abstract void recalculatePower();
	public abstract string getNextDamage();
	public abstract string getCurrentDamage();

	public void Update(){
		if (Time.time - timeStart > duration && isActive) {
			endAbility();
		}
	}

	public void calculateTimes(){
		// Modifiers are percentages. Cooldown uses integer division: a base of 300 with a modifier
		// of 25 gives 300 - 75 = 225, and a base duration of 10 with a modifier of 50 gives 15.
		duration = baseDuration + (baseDuration * durationModifier / 100);
		cooldown = baseCooldown - (baseCooldown * cooldownModifier / 100);
	}

	public void prestige(int numAb){
		remainingCooldown = 0;
		level = 0;
		saveAbility (numAb);
	}

	public void saveAbility(int numAb){
		God.gameStates.SaveState ("Ab_level_" + numAb, level);
		God.gameStates.SaveState ("Ab_lasttime_" + numAb, lastTimeStart);		
	}

	public void loadAbility(int numAb){
		calculateTimes ();
		level = God.gameStates.LoadState<int> ("Ab_level_" + numAb);
		lastTimeStart = God.gameStates.LoadState<System.DateTime> ("Ab_lasttime_" + numAb);
		// calculateTimes runs first so that cooldown is set here. A missing start time is treated
		// as one full cooldown ago, so the ability loads ready to use.
		if (lastTimeStart == default(System.DateTime))
			lastTimeStart = System.DateTime.Now.Subtract(System.TimeSpan.FromSeconds(cooldown));
	}

	public void getNextCost(){

	}


}
