/*
 * Tracks the enemies in play and picks as the target the one with the smallest z within
 * attackDistance. It turns hits and kills into damage, coin drops, stats and level changes. A
 * spawner adds a batch with addToPool, then hitCloseEnemy, giveMeEnemy and killNext each rescan
 * the list for the nearest entry. killEnemy and eraseEnemy take an enemy out of the list at once
 * but destroy its GameObject through a coroutine. hpNow is shared state that updateEnemyHp
 * rebuilds from GameController.instance.Nivell, so it must be called again after Nivell changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyPool : MonoBehaviour {
	/// <summary>
	/// Live enemies in no set order; entries can turn null once their GameObject is destroyed, and
	/// the lookup methods skip or drop such entries.
	/// </summary>
	public List<GameObject> enemyPool;
	int enemyCounter;
	/// <summary>
	/// Size of the most recent batch passed to addToPool, not a running total.
	/// </summary>
	int farEnemies;
	int closeEnemies;
    List<int> assignedEnemies;
	/// <summary>
	/// Cached HP of a normal enemy for the current Nivell, read by getEnemyHp.
	/// </summary>
	double hpNow;
	
	[Header ("Constants Creixement")]
	public float constA = 1.75f;
	public float constB = 0.65f;
	public float varA = 25;
	public float bossDifference = 10;
	public float bossVar = 3000;
	public float attackDistance = 5f;
	
	void Awake() {
		enemyPool = new List<GameObject>();
	}

	/// <summary>
	/// A boss adds a bonus that grows with Nivell % 10, and the sum is scaled by bossDifference.
	/// With hpNow 3900, Nivell 15 and the defaults: (15 % 10)/10 = 0.5, 0.5 * 15 * 3000 = 22500,
	/// and (3900 + 22500) * 10 = 264000. At a Nivell that is a multiple of 10 the bonus is zero and
	/// a boss has hpNow * 10.
	/// </summary>
	public double getEnemyHp(bool amIBoss = false) {
        if (amIBoss)
        {
            return (hpNow + (((GameController.instance.Nivell % 10) / 10f) * GameController.instance.Nivell * bossVar)) * bossDifference;
        }
        else
        {
            return hpNow;
        }
	}
	
	public void updateEnemyHp() {
		// Max is applied after Round, so the growth term is at least 1. With the defaults, Nivell
		// 0 gives (25 + 1) * 10 = 260. Nivell 10 gives Pow(10, 1.75) ≈ 56.23, then * 0.65 * 10 ≈
		// 365.5, rounded to 366, so (25 + 366) * 10 = 3910.
		hpNow = (varA + Mathf.Max(Mathf.Round(Mathf.Pow(GameController.instance.Nivell, constA) * constB * GameController.instance.Nivell),1)) * 10; 
	}
	
	public int getCloseEnemies() {
		// Counts every listed enemy outside the newest addToPool batch as close.
		closeEnemies = enemyPool.Count - farEnemies;
		return closeEnemies;
	}
	
	public void addToPool(List<GameObject> toAdd) {
		foreach (GameObject go in toAdd) {
			enemyPool.Add(go);
		}
		// Overwrites the count, so farEnemies reflects only this batch.
		farEnemies = toAdd.Count;
	}
	
	/// <summary>
	/// Destroys each listed GameObject and then empties the list; farEnemies keeps its value.
	/// </summary>
	public void resetEnemyPool() {
		foreach (GameObject go in enemyPool) {
			Destroy(go);
		}
		enemyPool.Clear();
	}
    
    /// <summary>
    /// Removes an enemy without paying rewards or counting a kill. A boss still gets a new ambient
    /// and sets isBossPendingToClear, and the header is refreshed either way.
    /// </summary>
    public void eraseEnemy(GameObject enemy)
    {
        if (enemyPool.Contains(enemy))
        {
            if (enemyPool.Contains(enemy))
            {
                enemyPool.Remove(enemy);
            }
        }
        // The 0.15 s delay keeps the GameObject alive, so the GetComponent lookup below still
        // finds its Enemy.
        StartCoroutine(laterDestroy(enemy, 0.15f));

        if (enemy.GetComponent<Enemy>().amIBoss)
        {
            GameController.instance.ambientController.setNewAmbient();
            GameController.instance.isBossPendingToClear = true;
        }

        God.instance.ui.uiGlobal.uiGame.uiHeader.updateData();
    }

	
	/// <summary>
	/// Only an enemy still in the list pays out. Any other enemy is just destroyed and the header
	/// refreshed. The isBoss argument, not the enemy's amIBoss flag, decides whether Nivell
	/// advances.
	/// </summary>
	public void killEnemy(GameObject enemy,bool isBoss = false) {
		if (enemyPool.Contains(enemy)) 
        {
            if(enemy.GetComponent<Enemy>())
            { 
                if (enemy.GetComponent<Enemy>().amIFriend)
                {
                    Enemy ene = enemy.GetComponent<Enemy>();
                    FBprofile p = ene.faceProfile;

                    if (p != null)
                    {
                        // Stored so that levelIncrease sends this profile id with the next score
                        // and then clears it.
                        GameController.instance.idFBToSend = p.id;
                    }
                }
            }

			float xpAmount = Mathf.Max(GameController.instance.playerProgression.getXpToGive(isBoss),1); 
			// The int overload of Random.Range excludes its maximum, so this is 3 or 4 times
			// coinMultiplier, truncated.
			int coinAmount = (int)(Random.Range(3,5)*enemy.GetComponent<Enemy>().coinMultiplier);

            float smallLvMul = 1.0f; 

            // XP is doubled whenever mayBeBoss is false.
            if(!GameController.instance.worldGenerator.mayBeBoss)
			{
				smallLvMul =  2.0f;
			}

			// An uber chest pays a fixed 100 coins with XP * 150, scaled only by generalCoinDrop.
			// It returns early, so it skips the later multipliers and halving and never changes
			// Nivell. The loop starting at 1 spawns 99 coins.
			if(enemy.GetComponent<Enemy>().amIUberChest)
			{
				coinAmount = 100;
				xpAmount *= 150;
				xpAmount *= GameController.instance.generalCoinDrop / 100f;
				
				GameController.instance.statsController.chestsKilled++;
				GameController.instance.achivementController.checkChests();
				
				for(int i=1;i<coinAmount; i++)
				{
					GameController.instance.effectsController.generateCoin(enemy.transform,xpAmount);
				}
			
				enemyPool.Remove(enemy);
				GameController.instance.statsController.enemiesKilled++;
				GameController.instance.achivementController.checkKills();
				GameController.instance.effectsController.setKills();
			
				StartCoroutine(laterDestroy(enemy,0));

                God.instance.ui.uiGlobal.uiGame.uiHeader.updateData();
				return;
			}

			// Both values are percentages. For example, generalCoinDrop 100 and allGoldDrop 150
			// give a factor of 1.0 * 1.5.
			xpAmount *= GameController.instance.generalCoinDrop / 100f * (GameController.instance.allGoldDrop / 100f);
			if (enemy.GetComponent<Enemy>().amIBoss) {
				xpAmount *= GameController.instance.bossCoinDrop / 100f;
			}

            xpAmount *= smallLvMul;

			if(enemy.GetComponent<Enemy>().amIFairy)
			{
				xpAmount /=  3;
			}

			// chanceTenTimesCoins works as a percentage: 0 never passes and 100 always does.
			float numCoinTenTimes = Random.Range(0.0f,99.99f);
			if(numCoinTenTimes < GameController.instance.chanceTenTimesCoins)
			{
				xpAmount *= 10;
			}
			
			if (enemy.GetComponent<Enemy>().amIBoss) {
				// Adds 5 to 9 extra coins.
				coinAmount += Random.Range(5,10);
				GameController.instance.playerProgression.setupBossChange(xpAmount);
				GameController.instance.effectsController.effectDie(enemy.transform, true);
				GameController.instance.ambientController.setNewAmbient();
                SoundManager.stopSound("buzzBoss");
            }else{
				GameController.instance.effectsController.effectDie(enemy.transform);
			}
			
			if (enemy.GetComponent<Enemy>().amIChest) {
				// A chest adds 10 to 19 coins times coinMultiplier.
				coinAmount += (int)(Random.Range(10,20)*enemy.GetComponent<Enemy>().coinMultiplier);

				GameController.instance.statsController.chestsKilled++;
				GameController.instance.achivementController.checkChests();
			}
			
			if(enemy.GetComponent<Enemy>().amIRock)
			{
				// Killing a rock activates the boss linked to it.
				enemy.GetComponent<Enemy>().associatedBoss.SetActive(true);
				GameController.instance.effectsController.effectDie(enemy.transform, false,true);
			}

			// The loop below starts at 1, so it spawns coinAmount - 1 coins, each worth xpAmount.
			// For example, 4 coins at 10 XP become 8 coins at 5 XP, which is 7 coins worth 35 in
			// total.
			coinAmount*=2;
			xpAmount/=2;
			
			for(int i=1;i<coinAmount; i++)
			{
				GameController.instance.effectsController.generateCoin(enemy.transform,xpAmount);
			}
			
			// Kill stats and achievement checks run only when this call takes the enemy out of the
			// list.
			if(enemyPool.Contains(enemy)){
				enemyPool.Remove(enemy);
				GameController.instance.statsController.enemiesKilled++;
				
				GameController.instance.achivementController.checkKills();
				GameController.instance.effectsController.setKills();
			}
			
			// On a boss kill, levelIncrease raises Nivell when mayBeBoss is set. Otherwise
			// resetLevel restarts the waves and keeps Nivell. Either way, hpNow is recomputed
			// afterwards from the resulting Nivell.
			if (isBoss) {
                if (GameController.instance.worldGenerator.mayBeBoss)
                {
                    GameController.instance.levelIncrease();
                }
                else
                {
                    GameController.instance.resetLevel();
                }

				GameController.instance.statsController.bossesKilled++;
				
				updateEnemyHp();
			}
		}
		// Runs for any enemy passed in, listed or not; the coroutine destroys it after a
		// zero-second wait.
		StartCoroutine(laterDestroy(enemy,0));

        God.instance.ui.uiGlobal.uiGame.uiHeader.updateData();
	}
	
	IEnumerator laterDestroy(GameObject enemy, float delayTime) {
		yield return new WaitForSeconds(delayTime);
		Destroy(enemy);
	}
	
	/// <summary>
	/// Returns null when the list is empty or the nearest z is beyond attackDistance; each call
	/// rescans the list.
	/// </summary>
	public Enemy giveMeEnemy(){
		if (enemyPool.Count == 0) { return null; }
		if(getClosestEnemyPos() > attackDistance)
		{
			return null;
		}
        
        return enemyPool[getClosestEnemyArrPos()].GetComponent<Enemy>();
	}
	
	/// <summary>
	/// Polls every 0.3 s through Invoke until an enemy is in range, then kills it with its own boss
	/// flag.
	/// </summary>
	public void killNext() {
		Enemy nextEnemy = giveMeEnemy();
		if (nextEnemy == null) {
			Invoke("killNext",0.3f);
			return;
		}
		
		GameController.instance.enemyPool.killEnemy(nextEnemy.gameObject, nextEnemy.amIBoss);
		if(nextEnemy.amIBoss)
		{
			GameController.instance.effectsController.stopBossTimer();
		}
	}
	
	/// <summary>
	/// Every access below calls getClosestEnemyArrPos again, so they all hit the same entry only
	/// while positions stay unchanged. An inactive target is switched on before it takes damage.
	/// </summary>
	public void hitCloseEnemy(double damage,bool isCrit = false) {
		if (enemyPool.Count == 0) { return; }
		if(getClosestEnemyPos() > attackDistance)
		{
			return;
		}
		
        if(enemyPool[getClosestEnemyArrPos()] != null)
            {
		      if(enemyPool[getClosestEnemyArrPos()].activeSelf == false)
		      {
			      enemyPool[getClosestEnemyArrPos()].SetActive(true);
		      }
      
              GameController.instance.effectsController.acumDamage += (float)damage;
			
			  if(isCrit)
			  {
				  SoundManager.playSound("critical");
			  }
	
		      // Each hit on a fairy gives one coin. After 50 hits the fairy is erased rather than
		      // killed, so no kill rewards are paid and the hit goes to no other enemy.
		      if(enemyPool[getClosestEnemyArrPos()].GetComponent<Enemy>().amIFairy)
			  {
				
				float xpAmount = Mathf.Max(GameController.instance.playerProgression.getXpToGive(false),1); 
			  	int coinAmount = Random.Range(1,3);
				
				GameController.instance.effectsController.generateCoin(enemyPool[getClosestEnemyArrPos()].transform,xpAmount);
				
				enemyPool[getClosestEnemyArrPos()].GetComponent<Enemy>().hitCount++;
				if(enemyPool[getClosestEnemyArrPos()].GetComponent<Enemy>().hitCount >= 50)
				{
					eraseEnemy(enemyPool[getClosestEnemyArrPos()]);
					return;
				}
			  }
	          enemyPool[getClosestEnemyArrPos()].GetComponent<Enemy>().removeHp(damage,isCrit);
            }else{
              // A null entry at the nearest index is dropped and this hit is lost.
              enemyPool.RemoveAt(getClosestEnemyArrPos());
              return;
            }
	}
	
	/// <summary>
	/// Seeds the minimum with entry 0 and keeps the first smallest z, so a tie goes to the lower
	/// index. The list must be non-empty with a non-null entry 0; callers first run
	/// getClosestEnemyPos, which drops leading null entries.
	/// </summary>
	public int getClosestEnemyArrPos(){
		float minPos = enemyPool[0].transform.position.z;
		int numPos = 0;
		for(int i=0; i<enemyPool.Count; i++)
		{
            if (enemyPool[i] == null)
            {
                continue;
            }

			if(enemyPool[i].transform.position.z < minPos)
			{
				minPos = enemyPool[i].transform.position.z;
				numPos = i;
			}
		}
		
		return numPos;
	}
	
	/// <summary>
	/// Takes a block's enemies out of the list without destroying them.
	/// </summary>
	public void removeFromPool(GameObject block) {
		foreach(GameObject g in block.GetComponent<BlockGen>().enemies.blockPool) {
			if(enemyPool.Contains(g))
			{
				enemyPool.Remove(g);
			}
		}
	}
	
	/// <summary>
	/// Recursion removes null entries at the front until index 0 can seed the minimum. The
	/// empty-list value of 30 exceeds the default attackDistance of 5, so callers treat it as
	/// nothing in range.
	/// </summary>
	public float getClosestEnemyPos() {
		if(enemyPool.Count == 0)
		{
			return 30;                //llarg enorme
		}

        if(enemyPool[0] == null)
        {
            enemyPool.RemoveAt(0);
            return getClosestEnemyPos();
        }


		float minPos = enemyPool[0].transform.position.z;
		for(int i=0; i<enemyPool.Count; i++)
		{
            if(enemyPool[i] == null)
            {
                continue;
            }

			if(enemyPool[i].transform.position.z < minPos)
			{
				minPos = enemyPool[i].transform.position.z;
			}
		}
		
		return minPos;
	}
}
