/*
 * Fills one block of the track with content for a biome and sets it moving toward a destination.
 * Each create method asks the terrain, enemy and decoration generators to spawn pieces, then
 * writes the destination's position and a speed into the MoveTo component. The variants differ
 * only in which terrain call, which enemy call and whether decorations are used, and the
 * transition variants build terrain from a texture instead of a biome. The two boss creators also
 * set isBoss, and the remaining methods read or act on the enemy and decoration pools held by the
 * generators.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockGen : MonoBehaviour {
	public TerrainGen terreno;
	public EnemyGen enemies;
	public DecorGen decorations;
	[HideInInspector]
	public bool isSpecial;
	[HideInInspector]
	public bool isBoss;
	[HideInInspector]
	public int wave;
	[HideInInspector]
	public int level;

	/// <summary>
	/// Terrain and decorations only; no enemy call is made, so the block has no enemies.
	/// </summary>
	public void createEmptyBlock(GenController.Biomes biomeType, GameObject blockDestination, float speed){
		terreno.Spawn(biomeType);
		decorations.Spawn (biomeType);
		// endpos receives a copy of the destination's position at call time (Vector3 is a struct),
		// so moving the destination object later does not change where this block goes.
		GetComponent<MoveTo>().endpos = blockDestination.transform.position;
		GetComponent<MoveTo>().speed = speed;
	}

	/// <summary>
	/// Cave biome gets cave-entrance terrain in place of normal terrain; enemies come from
	/// SpawnCartell and no decorations are spawned.
	/// </summary>
	public void createCartellBlock(GenController.Biomes biomeType, GameObject blockDestination, float speed){
		if(biomeType != GenController.Biomes.Cave){
			terreno.Spawn(biomeType);
		} else {
			terreno.SpawnCaveEntrance(biomeType);
		}
		enemies.SpawnCartell (biomeType);
		GetComponent<MoveTo>().endpos = blockDestination.transform.position;
		GetComponent<MoveTo>().speed = speed;
	}

	/// <summary>
	/// Cave terrain with regular enemies and decorations, unlike createCaveBossBlock, which spawns
	/// no decorations.
	/// </summary>
	public void createCaveBlock(GenController.Biomes biomeType, GameObject blockDestination, float speed){
		terreno.SpawnCave(biomeType);
		enemies.Spawn(biomeType);
		decorations.Spawn (biomeType);
		GetComponent<MoveTo>().endpos = blockDestination.transform.position;
		GetComponent<MoveTo>().speed = speed;
	}

	public void createCaveEntrance(GenController.Biomes biomeType, GameObject blockDestination, float speed){
		terreno.SpawnCaveEntrance(biomeType);
		enemies.Spawn(biomeType);
		decorations.Spawn (biomeType);
		GetComponent<MoveTo>().endpos = blockDestination.transform.position;
		GetComponent<MoveTo>().speed = speed;
	}

	public void createBlock(GenController.Biomes biomeType, GameObject blockDestination, float speed){
		terreno.Spawn(biomeType);
		enemies.Spawn (biomeType);
		decorations.Spawn (biomeType);
		GetComponent<MoveTo>().endpos = blockDestination.transform.position;
		GetComponent<MoveTo>().speed = speed;
	}

	public void createBossBlock(GenController.Biomes biomeType, GameObject blockDestination, float speed){
		isBoss = true;
		terreno.Spawn(biomeType);
		enemies.SpawnBoss (biomeType);
		decorations.Spawn (biomeType);
		GetComponent<MoveTo>().endpos = blockDestination.transform.position;
		GetComponent<MoveTo>().speed = speed;
	}

	/// <summary>
	/// Same as createBossBlock but with cave terrain and no decoration call.
	/// </summary>
	public void createCaveBossBlock(GenController.Biomes biomeType, GameObject blockDestination, float speed){
		isBoss = true;
		terreno.SpawnCave(biomeType);
		enemies.SpawnBoss (biomeType);
		GetComponent<MoveTo>().endpos = blockDestination.transform.position;
		GetComponent<MoveTo>().speed = speed;
	}

	/// <summary>
	/// The texture drives SpawnInverse terrain; biomeType is used only to pick decorations, and no
	/// enemies are spawned.
	/// </summary>
	public void createTransitionInverseBlock(GenController.Biomes biomeType, Texture2D transitionTexture, GameObject blockDestination, float speed){
		terreno.SpawnInverse(transitionTexture);
		decorations.Spawn (biomeType);
		GetComponent<MoveTo>().endpos = blockDestination.transform.position;
		GetComponent<MoveTo>().speed = speed;
	}

	public void createTransitionBlock(GenController.Biomes biomeType, Texture2D transitionTexture, GameObject blockDestination, float speed){
		terreno.Spawn(transitionTexture);
		decorations.Spawn (biomeType);
		GetComponent<MoveTo>().endpos = blockDestination.transform.position;
		GetComponent<MoveTo>().speed = speed;
	}

	/// <summary>
	/// Changes only the speed; the endpos set by the create call is kept.
	/// </summary>
	public void changeSpeed(float speed){
		GetComponent<MoveTo>().speed = speed;
	}

	/// <summary>
	/// Hands each entry of the enemy generator's blockPool to the global enemy pool, always passing
	/// false as the second argument.
	/// </summary>
	public void killAllEnemies(){
		foreach(GameObject _enemy in enemies.blockPool){
			GameController.instance.enemyPool.killEnemy (_enemy, false);
		}
	}

	/// <summary>
	/// Returns the generator's own list, not a copy, so changes by the caller affect decoPool; the
	/// list exists once DecorGen.Awake has run.
	/// </summary>
	public List<GameObject> getBlockDecos(){
		if (decorations.decoPool == null) {
			return null;
		}
		return decorations.decoPool;
	}

	/// <summary>
	/// Returns EnemyGen's blockPool list itself; callers share it with the generator.
	/// </summary>
	public List<GameObject> getBlockPool(){
		if (enemies.blockPool == null) {
			return null;
		}
		return enemies.blockPool;
	}
}
