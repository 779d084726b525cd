using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Black hole (slot BLACKHOLE = 1): extra waves appear on the front blocks and fly, spinning, into
/// the first hero, where each dies and pays its coins. The waves grow with the level and the
/// relic power.
/// </summary>
public class AbsorbAbility : Ability {

	public float wavesPerLevel = 1;
	public float calculatedWaves = 1;

	// Each EnemyGen spawning for us, with how many of its blockPool entries are already pooled.
	private List<EnemyGen> spawners = new List<EnemyGen>();
	private List<int> pooledUpTo = new List<int>();

	public override void recalculatePower() {
		calculatedWaves = wavesPerLevel * powerModifier / 100;
	}

	int wavesAtLevel(int lvl) {
		return System.Math.Max(1, (int)(calculatedWaves * lvl));
	}

	public override string getNextDamage() {
		recalculatePower();
		return wavesAtLevel(level + 1) + " " + LocaleManager.getLiteral("_absorbed_waves");
	}

	public override string getCurrentDamage() {
		if (level == 0) {
			return "-";
		}
		recalculatePower();
		return wavesAtLevel(level) + " " + LocaleManager.getLiteral("_absorbed_waves");
	}

	public void preWarmAbsorb() {
		recalculatePower();
		calculateTimes();
		timeStart = Time.time;

		GenController world = GameController.instance.worldGenerator;
		// The front blocks are the first three, whose enemies are the ones in reach; blocks hidden
		// by a flashback are left out.
		List<EnemyGen> front = new List<EnemyGen>();
		for (int i = 0; i < world.listBlocks.Count && i < 3; i++) {
			if (world.listBlocks[i].activeSelf) {
				front.Add(world.listBlocks[i].GetComponent<BlockGen>().enemies);
			}
		}
		if (front.Count == 0) {
			return;
		}
		int waves = wavesAtLevel(level);
		for (int w = 0; w < waves; w++) {
			EnemyGen gen = front[w % front.Count];
			if (!spawners.Contains(gen)) {
				spawners.Add(gen);
				pooledUpTo.Add(gen.blockPool.Count);
			}
			gen.SpawnAndAdd((GenController.Biomes)world.biomeActual);
		}
	}

	public new void Update() {
		poolAbsorbed();
		base.Update();
	}

	/// <summary>
	/// SpawnAndAdd adds one enemy per frame to its block; each new one joins the enemy pool once,
	/// so killEnemy pays for it when it arrives.
	/// </summary>
	void poolAbsorbed() {
		List<GameObject> pool = GameController.instance.enemyPool.enemyPool;
		for (int i = 0; i < spawners.Count; i++) {
			// A block destroyed meanwhile leaves only destroyed enemies, which are skipped.
			List<GameObject> blockPool = spawners[i].blockPool;
			while (pooledUpTo[i] < blockPool.Count) {
				GameObject enemy = blockPool[pooledUpTo[i]];
				pooledUpTo[i]++;
				if (enemy != null && !pool.Contains(enemy)) {
					pool.Add(enemy);
				}
			}
		}
	}

	public override void endAbility() {
		// Enemies spawned up to now still pay; later ones are not watched any more.
		poolAbsorbed();
		spawners.Clear();
		pooledUpTo.Clear();
		GameController.instance.abilitiesControl.endAbility(AbilitiesController.BLACKHOLE);
	}
}
