/*
 * Fills one relic row with icon, localized name, level, effect description, extra bonus and
 * upgrade cost, and keeps the relic id for the upgrade button. Descriptions use the relic's
 * 1-based level to index its progression and additionals arrays, so the level must be at least 1.
 * Upgrading goes through GameController.relicsController by that id.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRelicBox : MonoBehaviour {

	public Image icon;
	public Text name;
	public Text level;
	public Text description;
	public Text additional;
	public Text upgradeCost;
	public Text upgradeValue;
	public Image iconCurrency;
	public Button upgradeButton;

	private int relicId;

	public void applyData(Relic reli, Sprite _icon){
		icon.sprite = _icon;
		relicId = reli.id;
		name.text = LocaleManager.getLiteral(reli.name);
		level.text = LocaleManager.getLiteral("_level") + reli.level;
		description.text = processDescription(reli);
		additional.text = processAdditional(reli);


		// costs is indexed by the current level, giving the price of the next level. A level-2
		// relic shows costs[2]. At levelMax the cost and currency icon are hidden and the button
		// is disabled.
		if(reli.level < reli.levelMax){
			upgradeCost.text = NumberConvertor.formatNumber(reli.costs[reli.level]);
			upgradeValue.text = LocaleManager.getLiteral("_level_up");
		}else{
			upgradeCost.text = string.Empty;
			iconCurrency.gameObject.SetActive(false);
			upgradeValue.text = LocaleManager.getLiteral("_level_max");
			upgradeButton.interactable = false;
		}
	}


	public void upgradeRelic(){
		GameController.instance.relicsController.upgradeRelic(relicId);
	}

	string processAdditional(Relic reli){
		string content = string.Empty;
		
		// Relics with no additionals show no extra line. Only the Ability and General types add
		// text; any other type returns an empty string.
		if(reli.additionals == null || reli.additionals.Count == 0){
			return string.Empty;
		}
		
		if(reli.relicType == Relic.RelicType.Ability){
			content += LocaleManager.getLiteral("hero_damage");
			// Values are stored as percentages of base: an entry of 125 shows as "+25 %".
			content = content + " +" + (reli.additionals[reli.level - 1] - 100) + " %";
			
		}else if(reli.relicType == Relic.RelicType.General){
			content += LocaleManager.getLiteral("mercenary_damage");
			content = content + " +" + (reli.additionals[reli.level - 1] - 100) + " %";
		}

		return content;
	}

	string processDescription(Relic reli){
		string content = string.Empty;
		
		if(reli.relicType == Relic.RelicType.Hero){
			
			// Hero relics name the stat (0 damage, 1 critical chance, anything else critical
			// damage) and then the character. The character key is "_" plus its lowercased
			// nameCharacter.
			if(reli.affectation == 0){
				content += LocaleManager.getLiteral("_damage");
			}else if(reli.affectation == 1){
				content += LocaleManager.getLiteral("_critical_chance");
			}else{
				content += LocaleManager.getLiteral("_critical_damage");
			}
			
			content = content + " " + LocaleManager.getLiteral("_" + GameController.instance.characters[reli.relicTypeRef].nameCharacter.ToLower());
			
			content = content + " +" + (reli.progression[reli.level - 1] - 100) + " %";
			
		}else if(reli.relicType == Relic.RelicType.Mercenary){
			
			// A Mercenary relic with a nonzero affectation gets no label, only the percentage.
			if(reli.affectation == 0){
				content += LocaleManager.getLiteral("_damage");	
			}
			
			content = content + " +" + (reli.progression[reli.level - 1] - 100) + " %";
			
		}else if(reli.relicType == Relic.RelicType.Ability){
			
			string num;
			
			if(reli.affectation == 0){
				content += LocaleManager.getLiteral("_power");
				// Power subtracts the 100 base, while duration and cooldown show the raw value.
				// Progression 130 gives "+30 %" for power, and 20 gives "-20 %" for cooldown.
				num = "+" + (reli.progression[reli.level - 1] - 100) + " %";
			}else if(reli.affectation == 1){
				content += LocaleManager.getLiteral("_duration");
				num = "+" + reli.progression[reli.level - 1] + " %";
			}else{
				content += LocaleManager.getLiteral("_cooldown");
				num = "-" + reli.progression[reli.level - 1] + " %";
			}
			
			content = content + " " + num;
			
		}else{
			// Any other relic type shows the raw progression value with no label or plus sign.
			content = content + reli.progression[reli.level - 1] + " %";
		}

		return content;
	}


	
}
