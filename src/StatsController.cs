/*
 * Holds the player's current and cumulative stats as public fields and stores them in PlayerPrefs,
 * one key per field, with the two critical arrays stored per index as "critChance_"+i and
 * "critDamage_"+i. saveStats and loadStats mirror each other key by key and type by type, so a new
 * field must be added to both with the same key and the same Int or Float call. initialize zeroes
 * every field, while resetStats zeroes only the Current group and the critical arrays, keeping the
 * cumulative totals. Neither of those two writes to PlayerPrefs; the zeroed values persist only
 * after saveStats.
 */
using UnityEngine;

public class StatsController : MonoBehaviour {
	[Header("Current")]
	public int heroLevels;
	public int mercLevels;
	public float heroDps;
	public float mercDps;

	[Header("Cumulative")]
	public float tapCount;
	public float damageDone;
	public int enemiesKilled;
	public int bossesKilled;
	public float coinsCollected;
	public int highestLevel;
	public int prestigeCount;
	public float playTime;
	public int shardsCollected;
	public float chestsKilled;
	public float abilitiesUsed;
	public int fairiesCollected;
	public float criticalHits;

	/// <summary>
	/// Length 3 here and in initialize and resetStats; save and load loop over the current Length,
	/// so a different length changes how many per-index keys are written and read.
	/// </summary>
	public int[] criticalChance = new int[3];
	public int[] criticalDamage = new int[3];
	private int saveCounter;

	/// <summary>
	/// Values go to PlayerPrefs, which Unity writes to disk when PlayerPrefs.Save is called or the
	/// application quits; no Save call is made here.
	/// </summary>
	public void saveStats(){
		PlayerPrefs.SetInt("heroLevels", heroLevels);
		PlayerPrefs.SetInt("mercLevels", mercLevels);
		PlayerPrefs.SetFloat("heroDps", heroDps);
		PlayerPrefs.SetFloat("mercDps", mercDps);
		for (int i = 0; i < criticalChance.Length; i++) {
			PlayerPrefs.SetInt("critChance_"+i, criticalChance[i]);
		}
		for (int i = 0; i < criticalDamage.Length; i++) {
			PlayerPrefs.SetInt("critDamage_"+i, criticalDamage[i]);
		}

		PlayerPrefs.SetFloat("tapCount", tapCount);
		PlayerPrefs.SetFloat("damageDone", damageDone);
		PlayerPrefs.SetInt("enemiesKilled", enemiesKilled);
		PlayerPrefs.SetInt("bossesKilled", bossesKilled);
		PlayerPrefs.SetFloat("coinsCollected", coinsCollected);
		PlayerPrefs.SetInt("highestLevel", highestLevel);
		PlayerPrefs.SetInt("prestigeCount", prestigeCount);
		PlayerPrefs.SetFloat("playTime", playTime);
		PlayerPrefs.SetInt("shardsCollected", shardsCollected);
		PlayerPrefs.SetFloat("chestsKilled", chestsKilled);
		PlayerPrefs.SetFloat("abilitiesUsed", abilitiesUsed);
		PlayerPrefs.SetInt("fairiesCollected", fairiesCollected);
		PlayerPrefs.SetFloat("criticalHits", criticalHits);
	}

	/// <summary>
	/// A key that was never saved reads as 0; a key saved as float but read with GetInt also
	/// returns the default, so the Get type must match the Set type used in saveStats.
	/// </summary>
	public void loadStats(){
		heroLevels = PlayerPrefs.GetInt("heroLevels");
		mercLevels = PlayerPrefs.GetInt("mercLevels");
		heroDps = PlayerPrefs.GetFloat("heroDps");
		mercDps = PlayerPrefs.GetFloat("mercDps");
		// Fills only as many indices as the array currently has; extra saved indices are ignored.
		for (int i = 0; i < criticalChance.Length; i++) {
			criticalChance[i] = PlayerPrefs.GetInt("critChance_"+i);
		}
		for (int i = 0; i < criticalDamage.Length; i++) {
			criticalDamage[i] = PlayerPrefs.GetInt("critDamage_"+i);
		}

		tapCount = PlayerPrefs.GetFloat("tapCount");
		damageDone = PlayerPrefs.GetFloat("damageDone");
		enemiesKilled = PlayerPrefs.GetInt("enemiesKilled");
		bossesKilled = PlayerPrefs.GetInt("bossesKilled");
		coinsCollected = PlayerPrefs.GetFloat("coinsCollected");
		highestLevel = PlayerPrefs.GetInt("highestLevel");
		prestigeCount = PlayerPrefs.GetInt("prestigeCount");
		playTime = PlayerPrefs.GetFloat("playTime");
		shardsCollected = PlayerPrefs.GetInt("shardsCollected");
		chestsKilled = PlayerPrefs.GetFloat("chestsKilled");
		abilitiesUsed = PlayerPrefs.GetFloat("abilitiesUsed");
		fairiesCollected = PlayerPrefs.GetInt("fairiesCollected");
		criticalHits = PlayerPrefs.GetFloat("criticalHits");
	}

	/// <summary>
	/// Replaces the critical arrays with new zeroed arrays instead of clearing them, so any other
	/// reference to the old arrays keeps the old values.
	/// </summary>
	public void initialize(){
		heroLevels = 0;
		mercLevels = 0;
		heroDps = 0;
		mercDps = 0;
		criticalChance = new int[3];
		criticalDamage = new int[3];

		tapCount = 0;
		damageDone = 0;
		enemiesKilled = 0;
		bossesKilled = 0;
		coinsCollected = 0;
		highestLevel = 0;
		prestigeCount = 0;
		playTime = 0;
		shardsCollected = 0;
		chestsKilled = 0;
		abilitiesUsed = 0;
		fairiesCollected = 0;
		criticalHits = 0;
	}

	/// <summary>
	/// Leaves tapCount, damageDone and the other cumulative fields untouched, unlike initialize.
	/// </summary>
	public void resetStats(){
		heroLevels = 0;
		mercLevels = 0;
		heroDps = 0;
		mercDps = 0;
		criticalChance = new int[3];
		criticalDamage = new int[3];
	}
}
