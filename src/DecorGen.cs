/*
 * Spawns a random number of decoration prefabs for a biome as children of this object and records
 * each one in decoPool. Awake builds the biome-to-prefab-list map and the pool, so Spawn must not
 * run before Awake. Each Spawn call overwrites the density and lateral-range fields with the
 * per-biome values from the ambient controller, so the inspector values only matter until the
 * first call.
 */
using UnityEngine;
using System.Collections.Generic;

public class DecorGen : MonoBehaviour {
	[Header("Prefabs Deco")]
	public List<GameObject> decoPradera;
	public List<GameObject> decoIce;
	public List<GameObject> decoCave;
	public List<GameObject> decoLaser;
	public List<GameObject> decoLava;
	public List<GameObject> decoSummer;
	/// <summary>
	/// Keyed by biome in Awake; a biome not added there makes the indexer in Spawn throw
	/// KeyNotFoundException.
	/// </summary>
	public Dictionary<GenController.Biomes, List<GameObject>> decos;

	[Header("Spawn Config")]
	public float lateralStart = 120;
	public float lateralEnd = 180;
	public int maxFront = 100;
	public int maxBack = 100;
	public int decorMinNum;
	public int decorMaxNum;

	/// <summary>
	/// Never cleared here; every Spawn call appends to it.
	/// </summary>
	public List<GameObject> decoPool;

	void Awake(){
		decos = new Dictionary<GenController.Biomes, List<GameObject>> ();
		decoPool = new List<GameObject> ();
		decos.Add (GenController.Biomes.Plain, decoPradera);
		decos.Add (GenController.Biomes.Ice, decoIce);
		decos.Add (GenController.Biomes.Cave, decoCave);
		decos.Add (GenController.Biomes.Laser, decoLaser);
		decos.Add (GenController.Biomes.Lava, decoLava);
		decos.Add (GenController.Biomes.Summer, decoSummer);
	}

	public void Spawn(GenController.Biomes biomeType){
		decorMinNum = GameController.instance.ambientController.ambientsRef [biomeType].minDecoDensity;
		decorMaxNum = GameController.instance.ambientController.ambientsRef [biomeType].maxDecoDensity;
		lateralStart = GameController.instance.ambientController.ambientsRef [biomeType].minXDecos;
		lateralEnd = GameController.instance.ambientController.ambientsRef [biomeType].maxXDecos;						
		// The int overload of Random.Range excludes the maximum, so min 2 and max 5 give 2, 3 or 4
		// decorations; a result of 0 or less spawns none.
		for(int _decoNum = Random.Range(decorMinNum, decorMaxNum); _decoNum>0; _decoNum--){
			// An empty prefab list gives Range(0, 0), which returns 0, and the index then throws.
			int prefabIndex = Random.Range (0, decos[biomeType].Count);
			GameObject deco = Instantiate (decos[biomeType][prefabIndex], transform.position, transform.rotation) as GameObject;
			Vector3 _pos = deco.transform.position;
			deco.transform.parent = transform;
			// x is set outright, not offset: lateral values 120 and 180 give an x between 12 and
			// 18 world units.
			_pos.x = Random.Range (lateralStart / 10, lateralEnd / 10);
			// Integer division and the exclusive int maximum: with maxBack and maxFront at 100 the
			// z offset is a whole number from -10 to 9.
			_pos.z += Random.Range (-maxBack / 10, maxFront / 10);
			decoPool.Add (deco);
			// Range(-1, 1) returns -1 or 0, so roughly half the decorations are mirrored to
			// negative x.
			int mirrorRoll = Random.Range (-1, 1);
			if (mirrorRoll == 0) {
				_pos.x = _pos.x * -1;
			}
			_pos.y += 3;
			// The position is assigned after parenting, so it is applied as a world position.
			deco.transform.position = _pos;
		}
	}
}
