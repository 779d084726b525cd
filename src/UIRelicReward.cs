/*
 * Reward popup for a newly obtained relic, showing its localized title, an effect description and
 * an icon picked by relic id. The description follows the same rules as UIRelicBox's, except that
 * Mercenary relics with a nonzero affectation are labelled attack speed. onButtonClose only
 * deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRelicReward : MonoBehaviour {

	public Image icon;
	public Text title;
	public Text description;

	public Sprite[] spritesIcons;

	public void setData(Relic relicToSet){
		title.text = LocaleManager.getLiteral(relicToSet.name);
		description.text = processDescription(relicToSet);

		int id = relicToSet.id;
		// Ids past the end of spritesIcons fall back to the first sprite. With 4 sprites, id 6
		// shows sprite 0.
		if(id >= spritesIcons.Length){
			id = 0;
		}

		icon.sprite = spritesIcons[id];
	}

	public void onButtonClose(){
		gameObject.SetActive(false);
	}

	string processDescription(Relic reli){
		string content = string.Empty;
		
		// Hero text is stat, then character name, then the bonus over 100. Affectation 0 is
		// damage, 1 is critical chance, and any other value is critical damage.
		if(reli.relicType == Relic.RelicType.Hero){
			
			if(reli.affectation == 0){
				content += LocaleManager.getLiteral("_damage");
			}else if(reli.affectation == 1){
				content += LocaleManager.getLiteral("_critical_chance");
			}else{
				content += LocaleManager.getLiteral("_critical_damage");
			}
			
			content = content + " " + LocaleManager.getLiteral("_" + GameController.instance.characters[reli.relicTypeRef].nameCharacter.ToLower());
			
			// progression is indexed by level - 1, so a level-1 relic reads entry 0, and 140
			// displays as "+40 %".
			content = content + " +" + (reli.progression[reli.level - 1] - 100) + " %";
			
		}else if(reli.relicType == Relic.RelicType.Mercenary){
			
			if(reli.affectation == 0){
				content += LocaleManager.getLiteral("_damage");	
			}else{
				content += LocaleManager.getLiteral("_attack_speed");
			}
			
			content = content + " +" + (reli.progression[reli.level - 1] - 100) + " %";
			
		}else if(reli.relicType == Relic.RelicType.Ability){
			
			string amountText;
			
			if(reli.affectation == 0){
				content += LocaleManager.getLiteral("_power");
				// Only power subtracts the 100 base. Duration shows the raw value with a plus
				// sign, and cooldown shows it with a minus sign.
				amountText = "+" + (reli.progression[reli.level - 1] - 100) + " %";
			}else if(reli.affectation == 1){
				content += LocaleManager.getLiteral("_duration");
				amountText = "+" + reli.progression[reli.level - 1] + " %";
			}else{
				content += LocaleManager.getLiteral("_cooldown");
				amountText = "-" + reli.progression[reli.level - 1] + " %";
			}
			
			content = content + " " + amountText;
			
		}else{
			// Types other than Hero, Mercenary and Ability show only the raw progression value
			// followed by " %".
			content = content + reli.progression[reli.level - 1] + " %";
		}

		return content;
	}
}
