using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Maps each biome to its fog colour and scenery effects and switches them when the region changes.
/// </summary>
public class AmbientController : MonoBehaviour {
	
	public  List<Ambient> Ambients = new List<Ambient>(1);
	
	public  Dictionary<GenController.Biomes,Ambient> ambientsRef;
	List<GameObject> effects;
	
	// Just add an entry to the ambients list:
	void AddNew(){
		Ambients.Add(new Ambient());
	}
	
	// Remove an entry from the ambients list by referencing index:
	void Remove(int index){
		Ambients.RemoveAt(index);
	}
	
	
	void Awake(){
		// Optimise access to entries
		ambientsRef = new Dictionary<GenController.Biomes, Ambient>();
		
		effects = new List<GameObject>();
		// Loop through entries and add them to dictionary if they dont exist:
		foreach (Ambient amb in Ambients){
			// The first entry per biome wins; later duplicates are ignored.
			if (ambientsRef.ContainsKey( amb.biomeRef )){
			} else {
				ambientsRef[ amb.biomeRef ] = amb;
			}
		}
		
	}
	
	public void setNewAmbient(){
		// The sky blends for every biome except Cave.
		if (GameController.instance.worldGenerator.biomeActual != (int)GenController.Biomes.Cave){
			GameController.instance.skyController.hasToLerp = true;
		}
		RenderSettings.fogColor = GameController.instance.ambientController.ambientsRef[(GenController.Biomes)GameController.instance.worldGenerator.biomeActual].fogColor;
		// Every effect ever shown is turned off before the current biome's set is turned on.
		foreach(GameObject go in effects){
			go.SetActive(false);
		}
		if (ambientsRef[(GenController.Biomes)GameController.instance.worldGenerator.biomeActual].effects.Length > 0){
			foreach (GameObject go in ambientsRef[(GenController.Biomes)GameController.instance.worldGenerator.biomeActual].effects){
				// A null slot ends the list, so effects after it are never enabled.
				if (go == null)
					break;
				if (!effects.Contains(go))
					effects.Add(go);
				go.SetActive(true);
			}
			
		}
	}
}

[System.Serializable]
public class Ambient{
	public string name; // If you want, you can use this to give the ambient a name.
	public bool isVisible=true; // Something to do in the inspector
	public Color32 fogColor;
	public int minDecoDensity;
	public int maxDecoDensity;
	public int minXDecos;
	public int maxXDecos;
	public GameObject[] effects;
	public GenController.Biomes biomeRef;
}
