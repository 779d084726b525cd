/*
 * Relic holds one upgradable bonus read from a CSV row and applies its effect for its current
 * level. RelicsController builds every relic from the Data/Relics resource, splits them into owned
 * and available by saved level, buys random new relics and upgrades owned ones with prestige
 * shards. preLoadRelics creates the lists and then calls loadRelics, so it must run before any
 * purchase. Levels are stored in PlayerPrefs under "relic_" + id, and applyRelic reads
 * progression[level - 1], so level 1 uses the first value.
 */
using UnityEngine;
using System.Collections.Generic;

public class Relic
{
    // Hero/Mercenary/Ability/General
    public RelicType relicType;
    public int id;
    /// <summary>
    /// Chooses the target within the relic type: a hero index, an ability index or a general
    /// setting number.
    /// </summary>
    public int relicTypeRef;
    public string name;             
    
    public int level;
    public int levelMax;
    /// <summary>
    /// progression holds the effect value per level, read at level - 1. costs holds the shard price
    /// of the next level, read at costs[level]. additionals holds an optional extra damage value
    /// per level.
    /// </summary>
    public List<int> progression;
    public List<int> costs;
    public List<int> additionals;

    /// <summary>
    /// Values 0 to 3 match the CSV type column.
    /// </summary>
    public enum RelicType {Hero = 0, Mercenary, Ability, General }

    /// <summary>
    /// Chooses which stat changes. 0 is damage; for heroes 1 is crit chance and anything else crit
    /// damage; for abilities 1 is duration and anything else cooldown.
    /// </summary>
    public int affectation;

    public Relic()
    {

    }

    public Relic(int _id, int _reliType, int _reliRef, string _name, int _affects, List<int> _progre, List<int> _cost, List<int> _addits)
    {
        id = _id;
        relicType = (RelicType)_reliType;
        relicTypeRef = _reliRef;
        name = _name;
        affectation = _affects;
        progression = _progre;
        costs = _cost;
        additionals = _addits;

        level = 0;
        // The maximum level equals the number of progression cells read, at most 10.
        levelMax = progression.Count;
    }

    public void applyRelic()
    {
        // Level 0 marks a relic not yet owned, so it applies nothing.
        if (level < 1)
            return;

        switch (relicType)
        {
            case RelicType.Hero:
                if(affectation == 0)
                {
                    if(relicTypeRef == 0)
                        GameController.instance.damageController.addHeroModifier("relic_" + id, true, false, false, progression[level-1], false, false);
                    else if(relicTypeRef == 1)
                        GameController.instance.damageController.addHeroModifier("relic_" + id, false, true, false, progression[level-1], false, false);
                    else
                        GameController.instance.damageController.addHeroModifier("relic_" + id, false, false, true, progression[level-1], false, false);
                } else if(affectation == 1)
				{
					// Character indices are 0-based here. The value replaces the relic percent
					// rather than adding to it, so a value of 150 multiplies the crit chance by
					// 1.5 in attack.
					GameController.instance.characters[relicTypeRef].relicriticalChance = progression[level-1];
				} else
				{
					GameController.instance.characters[relicTypeRef].relicriticalDamage = progression[level-1];
				}
                break;
            case RelicType.Mercenary:
                if (affectation == 0)
                {
                    GameController.instance.damageController.addMercModifier("relic_" + id, true, true, true, true, true, true, true, true, true, true, progression[level - 1], false, false);
                } else
                {
                     foreach (GameObject g in GameController.instance.mercenaryControl.mercenaries)
                        {
                            // Sets the same relic attack speed value on every mercenary.
                            g.GetComponent<Mercenary>().relicAttackSpeedModifier = progression[level-1];
                    }
                }
                break;
            case RelicType.Ability:
                if (affectation == 0)
                {
                    if (relicTypeRef == 0)
                        GameController.instance.damageController.addAbilityModifier("relic_" + id, true, false, false, false, false, false, progression[level-1], false, false);
                    else if (relicTypeRef == 1)
                        GameController.instance.damageController.addAbilityModifier("relic_" + id, false, true, false, false, false, false, progression[level-1], false, false);
                    else if (relicTypeRef == 2)
                        GameController.instance.damageController.addAbilityModifier("relic_" + id, false, false, true, false, false, false, progression[level-1], false, false);
                    else if (relicTypeRef == 3)
                        GameController.instance.damageController.addAbilityModifier("relic_" + id, false, false, false, true, false, false, progression[level-1], false, false);
                    else if (relicTypeRef == 4)
                        GameController.instance.damageController.addAbilityModifier("relic_" + id, false, false, false, false, true, false, progression[level-1], false, false);
                    else
                        GameController.instance.damageController.addAbilityModifier("relic_" + id, false, false, false, false, false, true, progression[level-1], false, false);
                    // Damage relics also set the ability's powerModifier to the level value.
                    GameController.instance.abilitiesControl.abilities[relicTypeRef].powerModifier = progression[level-1];
                } else if(affectation == 1)
                {
                    GameController.instance.abilitiesControl.abilities[relicTypeRef].durationModifier = progression[level-1];
                } else
                {
                    GameController.instance.abilitiesControl.abilities[relicTypeRef].cooldownModifier = progression[level-1];
                }

                // Extra values add damage for all three heroes under a separate "addit_" key.
                if(additionals != null && additionals.Count != 0)
                    GameController.instance.damageController.addHeroModifier("addit_" + id, true, true, true, additionals[level-1], false, false);

                break;
            case RelicType.General:

                if (relicTypeRef == 0)
                    GameController.instance.worldGenerator.numOfWaves = GameController.instance.worldGenerator.baseNumOfWaves * (100 - progression[level - 1]) / 100;
                if (relicTypeRef == 1)
                    GameController.instance.bossCoinDrop = 100 + progression[level - 1];
                if (relicTypeRef == 2)
                    GameController.instance.generalCoinDrop = 100 + progression[level - 1];
                if (relicTypeRef == 3)
                    GameController.instance.offlineCoinDrop = 100 + progression[level - 1];
                else if (relicTypeRef == 4)
                    GameController.instance.timeForBoss = 30 * (100 + progression[level - 1]) / 100;
                else if (relicTypeRef == 5)
                    GameController.instance.chanceTenTimesCoins = progression[level-1];
                else if (relicTypeRef == 6)
                {
                    // The chance is 0.5 plus the level value.
                    GameController.instance.chanceForChest = 0.5f + progression[level-1];
                }

                if(additionals != null && additionals.Count != 0)
                    GameController.instance.damageController.addMercModifier("addit_" + id, true, true, true, true, true, true, true, true, true, true, additionals[level - 1], false, false);
                break;
        }
    }

    /// <summary>
    /// Stops at levelMax but still saves and reapplies at the cap.
    /// </summary>
    public void levelUp()
    {
        if(level < levelMax)
            level++;

        saveRelic();
        applyRelic();
    }

    #region save load
    public void loadRelic()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so relics never saved load at level 0.
        level = PlayerPrefs.GetInt("relic_" + id);

        if(level == 0)
            level = 0;

        applyRelic();
    }

    public void saveRelic()
    {
        PlayerPrefs.SetInt("relic_" + id, level);
    }
    #endregion

}

public class RelicsController : MonoBehaviour
{
    [HideInInspector]
    public List<Relic> relics;
    [HideInInspector]
    public List<Relic> ownedRelics;
    [HideInInspector]
    public List<Relic> availableRelics;

    public GameObject relicRewardObj;
    public UIRelicReward relicReward;
    public int reliCost;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Finds the owned relic by id, charges costs[level] shards, and levels it up only when
    /// spendShards succeeds. At level 1 the price is costs[1], the second cost cell.
    /// </summary>
    public void upgradeRelic(int idRelic)
    {
        Relic relicToUpgrade = new Relic();
        for(int i = 0; i < ownedRelics.Count; i++)
        {
            if (ownedRelics[i].id == idRelic)
            {
                relicToUpgrade = ownedRelics[i];
                break;
            }
        }       

        double upgradeCost = relicToUpgrade.costs[relicToUpgrade.level];

        if(GameController.instance.prestigeController.spendShards(upgradeCost))
        {
            relicToUpgrade.levelUp();
            God.instance.ui.uiGlobal.uiGame.panelReliquias.GetComponent<UIRelics>().updateData();
        }
    }

    public void buyNewRelic()
    {
        // The number already owned is the price index in relicsCost: with 0 owned, the price is
        // relicsCost[0].
        int relicNum = ownedRelics.Count;

        if(availableRelics.Count == 0)
            return;

        if (GameController.instance.prestigeController.buyNewRelic(relicNum))
        {
            // Random.Range with int bounds excludes the upper bound, so any available relic can be
            // picked.
            int indexToAdd = Random.Range(0, availableRelics.Count);
            Relic relicToAdd = availableRelics[indexToAdd];
            // A new relic starts at level 1 and is saved before its effect is applied.
            relicToAdd.level = 1;
            relicToAdd.saveRelic();

            ownedRelics.Add(relicToAdd);
            availableRelics.Remove(relicToAdd);

            GameController.instance.achivementController.checkRelics();

            relicToAdd.applyRelic();

            God.instance.ui.uiGlobal.uiGame.HidePanel();
            relicReward.setData(relicToAdd);
            // Toggled off and then on, so the reward object runs its enable step again even if it
            // was already showing.
            relicRewardObj.SetActive(false);
            relicRewardObj.SetActive(true);
            SoundManager.playSound("newRelic");

            // Runs after ownedRelics has grown, so costActual shows the next price.
            GameController.instance.prestigeController.updateCost();

            God.instance.ui.uiGlobal.uiGame.panelReliquias.GetComponent<UIRelics>().updateData();
        }
    }

    void hideNewRelic()
    {
        relicRewardObj.SetActive(false);
    }

    public void loadRelics()
    {
        // Each relic loads its saved level and applies its effect while it is sorted into owned or
        // available.
        for(int i = 0; i < relics.Count; i++)
        {
            relics[i].loadRelic();

            if(relics[i].level > 0)
            {
                ownedRelics.Add(relics[i]);
            } else
            {
                availableRelics.Add(relics[i]);
            }
        }
    }

    public void preLoadRelics()
    {
        relics = new List<Relic>();
        ownedRelics = new List<Relic>();
        availableRelics = new List<Relic>();

        TextAsset textAsset = (TextAsset)Resources.Load("Data/Relics");
        var parser = new CsvParser(textAsset.text, true);
        //The CSV has been parsed into a jagged array where you have [Row][Column]
        foreach (var row in parser.Rows)
        {
            int column = 0;
            // Cells 0 and 1 are skipped; cells 2 to 6 hold id, type, reference, name and affected
            // stat.
            column = 2;            //skip id and cr_id
            int id = CsvParser.parse<int>(row[column]);
            column++;
            int type = CsvParser.parse<int>(row[column]);
            column++;
            int typeRef = CsvParser.parse<int>(row[column]);
            column++;
            string name = CsvParser.parse<string>(row[column]);
            column++;
			int affecta = CsvParser.parse<int>(row[column]);
			column++;
			
            List<int> progre = new List<int>();
            List<int> costs = new List<int>();
            List<int> addits = new List<int>();

            // From cell 7 come three blocks of ten cells: progression at offset 0, costs at 10 and
            // additionals at 20. Each block stops at its first "-" cell, so a five-level relic
            // fills five cells and then a "-".
            int baseColumn = 0;
            for (baseColumn = 0; baseColumn < 10; baseColumn++)
            {
                if (CsvParser.parse<string>(row[column + baseColumn]).Trim().Equals("-"))
                    break;

                progre.Add(CsvParser.parse<int>(row[column + baseColumn]));                
            }

            baseColumn = 10;
            for (int i = 0; i < 10; i++)
            {
                if (CsvParser.parse<string>(row[column + (baseColumn + i)]).Trim().Equals("-"))
                    break;

                costs.Add(CsvParser.parse<int>(row[column + (baseColumn + i)]));
            }

            baseColumn = 20;
            for (int i = 0; i < 10; i++)
            {
                if (CsvParser.parse<string>(row[column + (baseColumn + i)]).Trim().Equals("-"))
                    break;

                addits.Add(CsvParser.parse<int>(row[column + (baseColumn + i)]));
            }

            Relic r = new Relic(id, type, typeRef, name, affecta, progre, costs, addits);
            relics.Add(r);
        }

        loadRelics();
    }

    /// <summary>
    /// Logs each relic on one line, with its three lists shown as bracketed values.
    /// </summary>
    private void debugRelics()
    {
        foreach(Relic r in relics)
        {
            string progres = string.Empty;
            string costs = string.Empty;
            string addits = string.Empty;

            foreach(int p in r.progression)
                progres += "[" + p + "]";

            foreach (int p in r.costs)
                costs += "[" + p + "]";

            foreach (int p in r.additionals)
                addits += "[" + p + "]";

            Debug.Log(r.id + " | " + r.name + " | " + r.affectation + " | " + r.relicType + " | " + r.relicTypeRef + " | " + progres + " | " + costs+ " | " + addits);
        }
    }
}
