/*
 * Spawns the blocks of the world line (enemy waves, bosses and special pieces) under this
 * transform and appends each to `blockPool`. `Awake` maps each biome to its enemy and boss prefab
 * lists, and the spawn methods pick from those dictionaries by biome. `specials` is read by index:
 * 0 is the chest, 1 the rival, 2 the biome sign, 3 the boss back, 4 the uber chest, 5 the wall and
 * 6 the fairy. `Spawn` decides between a tutorial wall and a normal wave, which is then built over
 * several frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyGen : MonoBehaviour {

	[Header("Pradera")]
	public List<GameObject> enemiesPradera;
	public List<GameObject> bossesPradera;
	
	[Header("Hielo")]
	public List<GameObject> enemiesIce;
	public List<GameObject> bossesIce;

	[Header("Cueva")]
	public List<GameObject> enemiesCave;
	public List<GameObject> bossesCave;

	[Header("Laser")]
	public List<GameObject> enemiesLaser;
	public List<GameObject> bossesLaser;

	[Header("Lava")]
	public List<GameObject> enemiesLava;
	public List<GameObject> bossesLava;

	[Header("Summer")]
	public List<GameObject> enemiesSummer;
	public List<GameObject> bossesSummer;

	[Header("Special Enemies")]
	public List<GameObject> specials;

	/// <summary>
	/// Filled in `Awake`, so spawning before `Awake` has run, or for a biome without an entry,
	/// fails on lookup.
	/// </summary>
	public Dictionary<GenController.Biomes, List<GameObject>> enemies;
	public Dictionary<GenController.Biomes, List<GameObject>> bosses;
	
	[Header("Spawn Config")]
	public List<GameObject> blockPool;
	public int minWaveNumber = 2;
	public int maxWaveNumber = 6;
	
	public int maxRight = 100;
	public int maxLeft = 100;
	public int maxFront = 50;
	public int maxBack = 50;


	void Awake(){
		enemies = new Dictionary<GenController.Biomes, List<GameObject>>();
		bosses = new Dictionary<GenController.Biomes, List<GameObject>>();
		
		enemies.Add (GenController.Biomes.Plain, enemiesPradera);
		bosses.Add (GenController.Biomes.Plain, bossesPradera);
		enemies.Add (GenController.Biomes.Ice, enemiesIce);
		bosses.Add (GenController.Biomes.Ice, bossesIce);
		enemies.Add (GenController.Biomes.Cave, enemiesCave);
		bosses.Add (GenController.Biomes.Cave, bossesCave);
		enemies.Add (GenController.Biomes.Laser, enemiesLaser);
		bosses.Add (GenController.Biomes.Laser, bossesLaser);
		enemies.Add (GenController.Biomes.Lava, enemiesLava);
		bosses.Add (GenController.Biomes.Lava, bossesLava);
		enemies.Add (GenController.Biomes.Summer, enemiesSummer);
		bosses.Add (GenController.Biomes.Summer, bossesSummer);
	}

	public void SpawnCartell(GenController.Biomes biomeType) {
		GameObject cartell = Instantiate (specials [2], transform.position, transform.rotation) as GameObject;
		// The sign number is the level divided by six, rounded up. Level 6 gives 1 and level 7
		// gives 2.
		int biomeNumber = Mathf.CeilToInt (GameController.instance.Nivell / 6.0f);
		cartell.GetComponent<Enemy> ().cartellText.text = LocaleManager.getLiteral ("_entering") + "\n" + LocaleManager.getLiteral ("biome_"+GameController.instance.worldGenerator.biomeActual) + " #" + biomeNumber;
		Vector3 pos = cartell.transform.position;
		pos.y = cartell.GetComponent<Enemy>().offsetY;
		cartell.transform.position = pos;

		cartell.transform.parent = this.transform;
		blockPool.Add (cartell);
	}

	public void Spawn(GenController.Biomes biomeType) {

		if ( GameController.instance != null
			&& GameController.instance.tutorialController.isSpawning != -1) {


			// While the tutorial has a wall pending, each call at tutorial state 3 or below spawns
			// the wall at once. Past state 3, `lateTutorial` climbs from 0 to 4 over four normal
			// waves, and the fifth call spawns the wall and resets the counter.
			if ( GameController.instance.lateTutorial > 3 || GameController.instance.tutorialController.tutorialState <= 3) {
				SpawnMuro();
				GameController.instance.lateTutorial = 0;
				return;
			
			}else {
				GameController.instance.lateTutorial ++;
			}
		}

		StartCoroutine(SpawnAsync(biomeType));
	}

	public void SpawnUberChest() {
		GameObject chest = Instantiate (specials [4], transform.position, transform.rotation) as GameObject;
		chest.GetComponent<Enemy> ().amIChest = true;
		Vector3 pos = chest.transform.position;
		pos.y = chest.GetComponent<Enemy>().offsetY;
		chest.transform.parent = this.transform;
		chest.transform.position = pos;

		foreach (var mapBlock in blockPool) {
			// Every non-boss block found in both `blockPool` and the enemy pool is killed. The
			// chest is then put first in the enemy pool; it is not added to `blockPool`.
			if (GameController.instance.enemyPool.enemyPool.Contains(mapBlock) && !mapBlock.GetComponent<Enemy>().amIBoss) {
				GameController.instance.enemyPool.killEnemy(mapBlock, false);
			}
		}
		GameController.instance.enemyPool.enemyPool.Insert(0, chest);

	}

	public void SpawnMuro() {
		GameObject wall = Instantiate (specials[5], transform.position, transform.rotation) as GameObject;

		Vector3 pos = wall.transform.position;
		pos.y = wall.GetComponent<Enemy>().offsetY;
		wall.transform.parent = this.transform;
		wall.transform.position = pos;
		// The pending tutorial value moves onto the wall, and resetting it to −1 stops `Spawn`
		// from making another wall until it is set again.
		wall.GetComponent<Enemy> ().wallNum = GameController.instance.tutorialController.isSpawning;
		blockPool.Add (wall);

		GameController.instance.tutorialController.isSpawning = -1;
	}

	public void SpawnAndAdd(GenController.Biomes biomeType) {
		StartCoroutine(SpawnAsync(biomeType, true));
	}

	public IEnumerator SpawnAsync(GenController.Biomes biomeType, bool absorb = false) {
		// The integer `Random.Range` excludes its upper bound, so with the defaults a wave has 2
		// to 5 enemies. When `IsTingle` is set the size is doubled, giving 4 to 10.
		int waveSize = Random.Range (minWaveNumber, maxWaveNumber);

		if (GameController.instance.IsTingle) waveSize = waveSize * 2;

		// One prefab index is drawn per wave, so every regular enemy in the wave is the same kind.
		int randomEnemy = Random.Range (0, enemies[biomeType].Count);

		int levelNextRival = 0;
		// On the first wave, when the next rival's score minus the player's ranking points is
		// below the current level, a single rival enemy carrying that rival's profile and picture
		// replaces the whole wave.
		if (TapRanking.instance.NextRival () != null && TapRanking.instance.NextRival ().score != null && (Utils.GetFromJson<int>(TapRanking.instance.NextRival ().score) - GameController.instance.RankingPoints) < GameController.instance.Nivell && GameController.instance.Wave == 1) {
			levelNextRival = Utils.GetFromJson<int>(TapRanking.instance.NextRival ().score);

			// we are getting close to a rival ... 	
			GameObject enemy = Instantiate (specials[1], transform.position, transform.rotation) as GameObject;
			Enemy enemyScript = enemy.GetComponent<Enemy> ();
			enemyScript.faceProfile = TapRanking.instance.NextRival();
			God.connection.loadImage(TapRanking.instance.NextRival().picture, enemyScript.faceImage);

			enemyScript.name = enemyScript.faceProfile.name;
			
			Vector3 pos = enemy.transform.position;
			
			pos.y = enemyScript.offsetY;
			enemy.transform.position = pos;
			
			enemy.transform.parent = this.transform;
			
			blockPool.Add (enemy);
			yield return null;
		} else {

			for (int i = 0; i < waveSize; i++) {

				var isChest = Random.Range (0f, 100f) <= GameController.instance.chanceForChest;
				GameObject enemy;
				if (GameController.instance.IsTingle) {
					enemy = Instantiate (specials [6], transform.position, transform.rotation) as GameObject;
					enemy.GetComponent<Enemy> ().amIFairy = true;
				} else if (isChest) {
					enemy = Instantiate (specials [0], transform.position, transform.rotation) as GameObject;
					enemy.GetComponent<Enemy> ().amIChest = true;
				} else {
					enemy = Instantiate (enemies [biomeType] [randomEnemy], transform.position, transform.rotation) as GameObject;
				}
				Vector3 v3 = enemy.transform.position;
				
				// Integer division gives whole-number offsets. With the defaults, X falls in −10
				// to 9 and Z in −5 to 4 around the spawner.
				v3.x += Random.Range (-maxLeft / 10, maxRight / 10);
				v3.z += Random.Range (-maxBack / 10, maxFront / 10);
				
				v3.y = enemy.GetComponent<Enemy>().offsetY;
				enemy.transform.position = v3;

				enemy.transform.parent = this.transform;
				
				blockPool.Add (enemy);

				// When absorbing, each enemy flies at speed 60 toward the first character and is
				// destroyed when it arrives.
				if (absorb) {
					MoveTo mt = enemy.AddComponent<MoveTo> ();
					mt.destroyOnArrive = true;
					mt.endpos = GameController.instance.characters [0].transform.position;
					mt.speed = 60;
					mt.rotating = true;
				}
				
				// Yielding after each enemy spreads a wave's instantiation over several frames.
				yield return null;
			}
		}
	}

	public void SpawnBoss(GenController.Biomes biomeType) {

		GameObject boss;
	
		int bossIndex = Random.Range (0, bosses [biomeType].Count);

		// A new boss is drawn at random and its biome and index are recorded. When a boss is
		// pending to clear, that recorded boss is spawned again and the flag is cleared.
		if (!GameController.instance.isBossPendingToClear) {
			boss = Instantiate (bosses [biomeType] [bossIndex], transform.position, transform.rotation) as GameObject;
			
			GameController.instance.bossFailedBiome = biomeType;
			GameController.instance.bossFailedNum = bossIndex;
		} else {

			GenController.Biomes tmpBiomeType = GameController.instance.bossFailedBiome;
			int tmpNum = GameController.instance.bossFailedNum;

			boss = Instantiate (bosses [tmpBiomeType] [tmpNum], transform.position, transform.rotation) as GameObject;
			GameController.instance.isBossPendingToClear = false;
		}

		
		GameObject back = Instantiate (specials [3], transform.position, transform.rotation) as GameObject;


		
		Vector3 v3 = boss.transform.position;
		
		v3.y = boss.GetComponent<Enemy>().offsetY;
		boss.transform.position = v3;
		
		boss.transform.parent = this.transform;



		// The back reuses the boss's X and Z with its own height.
		v3.y = back.GetComponent<Enemy>().offsetY;
		back.transform.position = v3;
		back.transform.parent = this.transform;
		// The boss starts inactive and is reached through the back's `associatedBoss`. The back is
		// added to `blockPool` just before the boss.
		boss.SetActive (false);

		back.GetComponent<Enemy>().associatedBoss = boss;

		blockPool.Add (back);
		blockPool.Add (boss);
	}
}
