/*
 * Drives the game's visual and UI feedback. A DPS readout is refreshed every quarter second from a
 * rolling window of click damage plus mercenary DPS. Floating damage numbers, hit, death and
 * rewind effects, a damped camera shake and pooled coins fly toward a header target. The ranking
 * panel plays a change animation, may award a league medal and rewrites its texts two seconds
 * later. Most methods are called from outside and read their state from `GameController.instance`;
 * `Start` must run before `Update`, `Shake` or the damage numbers, because it creates the click
 * pool and records the camera's resting position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class EffectsController : MonoBehaviour {

	[Header("Effects")]
	public GameObject boxerHit;
	public GameObject prefabNumbers;
	public GameObject prefabCritical;
	public GameObject coin2;
	public GameObject iconFairyRush;
	public GameObject iconTripleAtk;
	public Text fairyRushText;
	public Text tripleAtkText;
	public GameObject clickeffect;
	public GameObject effectExplode;
	public GameObject effectExplodeBoss;
	public GameObject effectExplodeRock;
	public GameObject effectFlashback;
	public GameObject effectRewindEnemy;
	public GameObject effectPrestige;
	public Animator flashAnim;
	public GameObject coinHeader;
	public GameObject exclamation;
	public UIAlertAchivement uiAlertAchivement;
	public GameObject spriteNewHeroes;
	public GameObject spriteNewMercs;

	public GameObject coinDestination;
	public List<GameObject> prefabsCoins;
	public Transform coinParent;

	private Vector3 startingCameraPos;
	public GameObject medal;
	public Text textBottomMedal;
	public Text textRankMedal;
	public Image imageMedal;

	public Sprite spriteMaster;
	public Sprite spriteGold;
	public Sprite spriteSilver;
	public Sprite spriteBronze;

	public GameObject bossBack;

	public EnemyInfoPanel enemyInfoPanel;

	public GameObject bossTimer;

	/// <summary>
	/// Allocated in `Start` with three slots but not read elsewhere in this class; damage numbers
	/// use the single `numberEnemy` and `numberCrit` objects instead.
	/// </summary>
	GameObject[] number;

	public GameObject numberEnemy;
	public GameObject numberCrit;

	private int counter;
	private bool shaking;
	public float duration = 0.25f;
	public float magnitude = 1f;
	public GameObject cameraShake;

	private bool goingForward;
	public Text rankPrev;
	public Text rankingPosition;
	public Text rankNext;
	public Animator rankPos;
	public Text effectRank;
	public Animator animRank;
	public UISkillsShow uiSkillsShow;

    public Text textDps;
	public Text textKills;

    public float acumDamage;

    /// <summary>
    /// Holds at most four quarter-second samples of click damage, so their sum covers roughly the
    /// last second.
    /// </summary>
    private List<float> clickPool;
    /// <summary>
    /// Filled by callers between samples; `Update` moves it into `clickPool` and resets it to zero.
    /// </summary>
    public float accumulatedClicks = 0f;
    private float timeUpdated = 0f;

	void Start () {
		number = new GameObject[3];
		// Saved once so each shake offsets from a fixed base and returns to it, rather than
		// drifting from wherever the last shake left the camera.
		startingCameraPos = cameraShake.transform.localPosition;

		clickPool = new List<float>();
	}

	void Update () {
		//DPS
		if (Time.time - timeUpdated > 0.25f) {
			// Drops the oldest sample before adding a new one, keeping the window at four. For
			// example, samples 10, 20, 0 and 30 sum to 60, and with a `mercDps` of 40 the
			// displayed DPS is 100.
			if (clickPool.Count >= 4) {
				clickPool.RemoveAt(0);
			}

			clickPool.Add(accumulatedClicks);
			accumulatedClicks = 0f;

			float sum = 0f;

			foreach (float item in clickPool)
				sum += item;

			acumDamage = sum + GameController.instance.statsController.mercDps;
			textDps.text = NumberConvertor.formatNumber(acumDamage);
			timeUpdated = Time.time;

			if (GameController.instance.isTripleAtk) {
				iconTripleAtk.SetActive(true);

				System.TimeSpan diff = System.DateTime.Now - GameController.instance.tripleAtkStart;
				// `Minutes` is only the minutes component of the elapsed time, 0 to 59, so the
				// label counts from 60m down to 1m within the hour.
				tripleAtkText.text = (60 - diff.Minutes) + "m";
			}

			if (GameController.instance.isFairyRush) {
				iconFairyRush.SetActive(true);

				System.TimeSpan diff = System.DateTime.Now - GameController.instance.fairyRushStart;
				fairyRushText.text = (60 - diff.Minutes) + "m";
			}

		}
	}

	public void startFlashBack() {
		effectFlashback.SetActive (true);
	}
	public void endFlashBack() {
		effectFlashback.SetActive (false);
	}

	public void GoRankPoints()
	{
		effectRank.text = GameController.instance.Nivell.ToString ();
		animRank.Play ("Glow");
	}

	public void setKills()
	{
		textKills.text = NumberConvertor.formatNumber(GameController.instance.statsController.enemiesKilled);
	}

	public void updateSkillsOpacity() {
		uiSkillsShow.updateSkillsOpacity ();
	}


	private IEnumerator Shake () {
		float elapsed = 0.0f;
		Vector3 originalCamPos = cameraShake.transform.localPosition;
	
		while (elapsed < duration)
		{
			elapsed += Time.deltaTime;
			
			float percentComplete = elapsed / duration;
			// The shake stays at full strength for the first 75% of `duration` and then fades
			// linearly to zero. At 87.5% done, 4·0.875−3 = 0.5, so the damper is 0.5.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map value to [-1, 1]
			float x = UnityEngine.Random.value * 2.0f - 1f;
			float y = UnityEngine.Random.value * 2.0f - 1f;
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			// X and Y come from the saved resting position, while Z is kept from the position at
			// the moment this shake started.
			cameraShake.transform.localPosition = new Vector3(startingCameraPos.x + x, startingCameraPos.y + y, originalCamPos.z);

			yield return null;
		}

		// Snaps back exactly, since the last random frame usually leaves a small offset.
		cameraShake.transform.localPosition = startingCameraPos;
	}

	public void stopBossTimer() {
		bossTimer.SetActive (false);
	}

	public void updateEnemyInfo(Enemy enemy) {
		enemyInfoPanel.updateEnemyInfo (enemy);
	}

	public void effectClick(Vector2 posi) {
	}

	public void applyRewind(GameObject enemyToApply) {
		GameObject effectRewind = Instantiate (effectRewindEnemy, enemyToApply.transform.position, enemyToApply.transform.rotation) as GameObject;
		effectRewind.transform.SetParent(enemyToApply.transform);
		effectRewind.transform.localPosition = Vector3.zero;
		// The scale is set after parenting, so it is relative to the enemy's scale.
		effectRewind.transform.localScale = new Vector3 (5, 10, 1);
		effectRewind.SetActive (true);
	}

	public void goMedal(int medalType, int _rank) {
		// Turning the medal off and back on makes it go through activation again, even when it is
		// already showing.
		medal.SetActive (false);

		if (medalType == 0) {
			imageMedal.sprite = spriteMaster;
			textBottomMedal.text = LocaleManager.getLiteral ("_rank_master");
		} else if (medalType == 1) {
			imageMedal.sprite = spriteGold;
			textBottomMedal.text = LocaleManager.getLiteral ("_rank_gold");
		} else if (medalType == 2) {
			imageMedal.sprite = spriteSilver;
			textBottomMedal.text = LocaleManager.getLiteral ("_rank_silver");
		} else if (medalType == 3) {
			imageMedal.sprite = spriteBronze;
			textBottomMedal.text = LocaleManager.getLiteral ("_rank_bronze");
		}

		medal.SetActive (true);
		textRankMedal.text = "#" + _rank;
		SoundManager.playSound ("newLeague");
	}

	public void setRankPos(float _rank, string _prev, string _next) {

		// Zero means no position has been stored yet, and it counts as entering any tier.
		int lastPos = PlayerPrefs.GetInt ("rank_lastpos", 0);

		// A medal is awarded only once the tutorial state reaches 22, and only when the new rank
		// falls into a tier that the stored last position was outside of. For example, with
		// `masterRank` 10, `goldRank` 100 and a last position of 150, a new rank of 80 shows the
		// gold medal, and a later rank of 70 shows none.
		if (GameController.instance.tutorialController.tutorialState >= 22) {
			if (_rank <= GameController.instance.masterRank) {
				if (lastPos == 0 || lastPos > GameController.instance.masterRank) {
					goMedal (0, (int)_rank);
				}
			} else if (_rank <= GameController.instance.goldRank) {
				if (lastPos == 0 || lastPos > GameController.instance.goldRank) {
					goMedal (1, (int)_rank);
				}
			} else if (_rank <= GameController.instance.silverRank) {
				if (lastPos == 0 || lastPos > GameController.instance.silverRank) {
					goMedal (2, (int)_rank);
				}
			} else if (_rank <= GameController.instance.bronzeRank) {
				if (lastPos == 0 || lastPos > GameController.instance.bronzeRank) {
					goMedal (3, (int)_rank);
				}
			}
		}

		SoundManager.playSound ("changeRank");
		rankPos.Play ("Change", 0, 0);

		rank = _rank;
		prev = _prev;
		next = _next;

		// Stores the new position so the next call compares against it.
		PlayerPrefs.SetInt ("rank_lastpos", (int)rank);
		// The texts change two seconds after the "Change" animation is started from frame zero.
		// The values are kept in the fields below until then.
		Invoke ("changeRankTexts", 2);
	}


	private float rank;
	private string next;
	private string prev;

	private void changeRankTexts() {
		// The neighbour above is shown at rank−1 and the one below at rank+1. Rank 1 has no one
		// above it, and an empty `prev` blanks the lower line.
		if (rank > 1) {
			rankNext.text = "#" + NumberConvertor.formatNumber (rank - 1) + " " + next;
		} else {
			rankNext.text = "";
		}

		string playerName =  LocaleManager.getLiteral("_me");
		if ( FacebookCore.GetInstance ().isLoggedIn () ) {
			playerName = FacebookCore.GetInstance().me.name;
		}

		rankingPosition.text = "#" + NumberConvertor.formatNumber(rank) + " " + playerName;
		rankPrev.text = prev == "" ? "" : "#" + NumberConvertor.formatNumber(rank + 1) + " " + prev;
	}

	public void hideNewHeroIcon() {
		spriteNewHeroes.SetActive (false);
	}

	public void hideNewMercIcon() {
		spriteNewMercs.SetActive (false);
	}

	public void checkNews() {

		// Before tutorial state 18 neither icon is touched.
		if (GameController.instance.tutorialController.tutorialState < 18) {
			return;
		}

		// At each listed level exactly one of the two "new" icons is turned on; at any other level
		// both are hidden.
		switch (GameController.instance.Nivell) {
		case 3:
		case 10:
		case 20:
		case 92:
		case 15:
		case 28:
		case 59:
		case 70:
			spriteNewHeroes.SetActive (true);
			spriteNewMercs.SetActive (false);
			break;

		case 4:
		case 6:
		case 12:
		case 23:
		case 91:
		case 36:
		case 45:
		case 55:
		case 66:
		case 78:
			spriteNewMercs.SetActive (true);
			spriteNewHeroes.SetActive (false);
			break;

		default:
			spriteNewHeroes.SetActive (false);
			spriteNewMercs.SetActive (false);
			break;
		}
		
	}

	public void bossBackEffect() {
		bossBack.SetActive (true);
		SoundManager.playSound ("bossback");
		// Turned off after 3.2 seconds by a delayed call.
		Invoke ("bossBackOff", 3.2f);
	}

	private void bossBackOff() {
		bossBack.SetActive (false);
	}

	public void effectHit(Transform posForEffect) {
		if (boxerHit != null) {
			// The effect is spawned at this controller's transform and then moved next to the
			// target.
			GameObject hitEffect = Instantiate (boxerHit, transform.position, transform.rotation) as GameObject;
			// Parenting the effect lets the random local offset, within ±1 on X and Y and pulled
			// 0.3 toward the camera on Z, be given in the target's space. Detaching it afterwards
			// keeps its world position, so it does not move with the target afterwards.
			hitEffect.transform.parent = posForEffect;
			Vector3 v3 = Vector3.zero;
			v3.z -= 0.3f;
			v3.x += UnityEngine.Random.Range (-1f, 1f);
			v3.y += UnityEngine.Random.Range (-1f, 1f);
			hitEffect.transform.localPosition = v3;
			hitEffect.transform.parent = null;
		}
	}

	public void effectDie(Transform posForEffect, bool amIBoss = false, bool amIRock = false) {
		GameObject explosion;
		if (!amIBoss) {
			// The rock explosion is used only when it is assigned, and falls back to the normal
			// one. When no matching prefab is set, the method returns without an effect.
			if (amIRock && effectExplodeRock != null) {
				explosion = Instantiate (effectExplodeRock, transform.position, transform.rotation) as GameObject;
			} else if (effectExplode != null) {
				explosion = Instantiate (effectExplode, transform.position, transform.rotation) as GameObject;
			} else {
				return;
			}
		} else {
			if (effectExplodeBoss != null) {
				explosion = Instantiate (effectExplodeBoss, transform.position, transform.rotation) as GameObject;
				flashAnim.Play ("Flash");
			} else {
				return;
			}
		}

		// Same parent, offset and detach steps as `effectHit`, with no random spread.
		explosion.transform.parent = posForEffect;
		Vector3 offset = Vector3.zero;
		offset.z -= 0.3f;
		explosion.transform.localPosition = offset;
		explosion.transform.parent = null;
	}

	public void prestigeEffect() {
		effectPrestige.SetActive (true);
		Invoke ("hidePrestigeEffect", 5);
	}

	public void hidePrestigeEffect() {
		effectPrestige.SetActive (false);
	}

	/// <summary>
	/// Returns the index of the first inactive coin in the pool, or −1 when every coin is in use.
	/// </summary>
	private int firstCoinAvailable() {
		for (int i = 0; i < prefabsCoins.Count; i++) {
			if (!prefabsCoins [i].activeSelf) {
				return i;
			}
		}
		return -1;
	}

	public IEnumerator generateCoins(Transform enemyPosition, float worthValue) {

		int coinAvailable = firstCoinAvailable();
		GameObject gCoin = null;
		if (coinAvailable > -1) {
			gCoin = prefabsCoins [coinAvailable];
		} else {
			// With no free coin, the pool grows by a clone of its first entry, so `prefabsCoins`
			// must hold at least one coin.
			gCoin = Instantiate (prefabsCoins [0],
				enemyPosition.position,
				enemyPosition.rotation) as GameObject;
			prefabsCoins.Add(gCoin);
		}

		// The coin stays inactive while its value and position are set up, and is shown only once
		// it is ready.
		gCoin.SetActive (false);
		gCoin.GetComponent<Coin> ().setupValue (worthValue);

		// The coin is parented to the enemy to place it at the enemy's origin, then moved under
		// `coinParent`. `SetParent` keeps the world position, so the coin stays where the enemy
		// was.
		gCoin.transform.SetParent (enemyPosition);
		gCoin.transform.localPosition = Vector3.zero;
		gCoin.transform.Rotate (0, UnityEngine.Random.Range (-180, 180), 0);
		// Speed zero holds the coin in place until `GoToCoinPosition` launches it.
		gCoin.GetComponent<MoveTo> ().speed = 0;
		gCoin.transform.SetParent (coinParent);
		float timeDelay = 0.2f;

		gCoin.SetActive (true);

		StartCoroutine (GoToCoinPosition (gCoin, coinDestination.transform.position, timeDelay));

		yield return null;
	}

	public void generateCoin(Transform enemyPosition, float worthValue) {
		StartCoroutine (generateCoins (enemyPosition, worthValue));
	}

	private IEnumerator GoToCoinPosition(GameObject gCoin, Vector3 destination, float delay) {
		gCoin.GetComponent<Coin> ().showNumber ();
        
        // With the 0.2 delay passed in, the coin waits 0.5 seconds before flying. The null checks
        // cover a coin that was destroyed during the wait.
        yield return new WaitForSeconds(0.3f + delay);

		if (gCoin != null)
			gCoin.GetComponent<MoveTo> ().speed = 30f;

		if (gCoin != null)
			gCoin.GetComponent<MoveTo> ().endpos = destination;
	}

    /// <summary>
    /// Reuses one number object, so a new hit moves the number that is already shown instead of
    /// adding another. The `destroy` argument is not read.
    /// </summary>
    private void prefabNumber(Transform posForEffect, bool destroy, double hp)
    { 
        if (numberEnemy != null)
        {
            numberEnemy.SetActive(false);
            // Scale is set before parenting, so it is relative to the target's scale.
            numberEnemy.transform.localScale = new Vector3(.015f, .015f, .015f);
            numberEnemy.transform.SetParent(posForEffect);
            Vector3 v3 = Vector3.zero;
            v3.y = 2.0f;
            v3.z -= 1.5f;
            numberEnemy.transform.localPosition= v3;
            numberEnemy.GetComponent<NumberDamage>().setNumber(hp);
            // Reads the world position reached through the local offset (0, 2, −1.5) in the
            // target's space. The object is then detached and that position is set again, so it
            // stays put when the target moves.
            Vector3 tmp = numberEnemy.transform.position;
            numberEnemy.transform.SetParent(null);
            numberEnemy.transform.position = tmp;
            numberEnemy.SetActive(true);
        }
    }

    private void prefabCrit(Transform posForEffect, bool destroy, double hp)
    {
        if (numberCrit != null)
        {
            numberCrit.SetActive(false);
            numberCrit.transform.localScale = new Vector3(.015f, .015f, .015f);
            numberCrit.transform.SetParent(posForEffect);
            Vector3 v3 = Vector3.zero;
            v3.y = 2.0f;
            v3.z -= 1.5f;
            numberCrit.transform.localPosition = v3;
            numberCrit.GetComponent<NumberDamage>().setNumber(hp);
            Vector3 tmp = numberCrit.transform.position;
            numberCrit.transform.SetParent(null);
            numberCrit.transform.position = tmp;
			// A critical hit also shakes the camera; the other damage numbers do not.
			StartCoroutine (Shake ());
            numberCrit.SetActive(true);
        }
    }
    public void numbersDamage(Transform posForEffect, double hp, bool destroy, bool showCritical)
    {
        if (showCritical)
        {
            prefabCrit(posForEffect, destroy, hp);
        }
        else
        {
            prefabNumber(posForEffect, destroy, hp);
        }
    }
}
