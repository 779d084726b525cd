/*
 * Loads mercenary unlock rules from a CSV resource, saves and loads the mercenary roster, and runs
 * paid mercenary level-ups. preloadUnlocks runs in Awake and groups MercenaryUnlock rows by
 * mercenary id. levelUpMerc charges cash through PlayerProgression.getMercXp, levels and saves the
 * mercenary, then calls recalculateUnlocks. recalculateUnlocks hands each newly reached unlock to
 * applyUnlock by its list position, and applyUnlock turns it into a change on the damage
 * controller, a character, the mercenary or the game controller. Mercenary ids are 1-based and map
 * to mercenaries[id - 1].
 */
using UnityEngine;
using System.Collections.Generic;

public class MercenaryControl : MonoBehaviour
{
    /// <summary>
    /// Scene objects that carry a Mercenary component. Array position i matches save slot i + 1 in
    /// saveMercs and loadMercs, and mercenary id i + 1 in applyUnlock.
    /// </summary>
    public GameObject[] mercenaries;

    /// <summary>
    /// Keyed by the mercenary id from the CSV's first column. Each list keeps the CSV row order,
    /// and recalculateUnlocks and applyUnlock address entries by that position, not by
    /// MercenaryUnlock.id.
    /// </summary>
    public Dictionary<int, List<MercenaryUnlock>> mercUnlocks;

    public double mercDamage = 1;

    public void saveMercs()
    {
        // The first array element saves under slot 1, so slots and 1-based mercenary ids line up.
        for (int i = 0; i < mercenaries.Length; i++)
        {
            mercenaries[i].GetComponent<Mercenary>().saveMerc(i + 1);
        }
    }

    public void loadMercs()
    {
        for (int i = 0; i < mercenaries.Length; i++)
        {
            mercenaries[i].GetComponent<Mercenary>().loadMerc(i + 1);
        }
    }

    /// <summary>
    /// Unlocks must be in place before any level-up. recalculateUnlocks indexes
    /// mercUnlocks[merc.id], and the Dictionary indexer throws KeyNotFoundException for an id with
    /// no CSV row.
    /// </summary>
    public void Awake()
    {
        preloadUnlocks();
    }

    public void preloadUnlocks()
    {
        // The dictionary is rebuilt from scratch, so calling this again drops every isUnlocked
        // flag set so far.
        mercUnlocks = new Dictionary<int, List<MercenaryUnlock>>();

        TextAsset textAsset = (TextAsset)Resources.Load("Data/MercUnlocks");
        var parser = new CsvParser(textAsset.text, true);
        //The CSV has been parsed into a jagged array where you have [Row][Column]
        foreach (var row in parser.Rows)
        {
            // Cells are read by position 0 to 6: mercenary id, unlock id, unlock type,
            // description, reference id, value and required level.
            int column = 0;
            int idMerc = CsvParser.parse<int>(row[column].ToString().Trim());

            column++;
            int unlockId = CsvParser.parse<int>(row[column].ToString().Trim());

            column++;
            // Kept as an int here and cast to UnlockType in the constructor, where 1 is Damage and
            // 9 is GoldDrop.
            int unlockType = CsvParser.parse<int>(row[column].ToString().Trim());

            column++;
            string description = CsvParser.parse<string>(row[column].ToString().Trim());

            column++;
            int idReference = CsvParser.parse<int>(row[column].ToString().Trim());

            column++;
            int value = CsvParser.parse<int>(row[column].ToString().Trim());

            column++;
            int level = CsvParser.parse<int>(row[column].ToString().Trim());

            MercenaryUnlock mercUnlock = new MercenaryUnlock(unlockId, description, unlockType, idReference, value, level);

            // The first row for a mercenary id creates its list and later rows append, so
            // positions follow file order.
            if(mercUnlocks.ContainsKey(idMerc))
            {
                mercUnlocks[idMerc].Add(mercUnlock);
            }
            else
            {
                mercUnlocks.Add(idMerc, new List<MercenaryUnlock>());
                mercUnlocks[idMerc].Add(mercUnlock);
            }
        }
    }

    /// <summary>
    /// mercNum is a 0-based array index, unlike the 1-based ids used elsewhere. Returns false for
    /// an out-of-range index, or when getMercXp returns 0 because the cash payment failed.
    /// </summary>
    public bool levelUpMerc(int mercNum)
    {
        if (mercNum < 0 || mercNum >= mercenaries.Length) return false;
        Mercenary merc = mercenaries[mercNum].GetComponent<Mercenary>();
        // getMercXp takes the cash itself and returns xp as the cost. Next level 3 on mercenary id
        // 2 charges 3*3*4*2*2 = 144 cash and returns 3*3*5*2*2 = 180.
        double cost = GameController.instance.playerProgression.getMercXp(merc.levelMerc + 1, merc.id);
        if (cost == 0)
            return false;

        // The label uses levelMerc + 1 because merc.levelUp has not run yet at this point.
        Tracker.trackEvent("Mercenaries", "Level Up", mercenaries[mercNum].GetComponent<Mercenary>().name + "_Level:" + (mercenaries[mercNum].GetComponent<Mercenary>().levelMerc + 1), 1L);
        SoundManager.playSound("levelup");
        merc.levelUp(cost);
       
        merc.startAutoAttack();

        merc.saveMerc(merc.id);

        // Runs after levelUp, so each unlock's levelUnlock is compared against the new levelMerc.
        recalculateUnlocks(merc);
        GameController.instance.statsController.mercLevels++;
        GameController.instance.increaseMercStatDps();
        return true;
    }

    /// <summary>
    /// Applies every unlock not yet applied whose levelUnlock is at or below the current level. A
    /// jump past several thresholds applies all of them in one call, and isUnlocked stops an unlock
    /// from being applied twice.
    /// </summary>
    public void recalculateUnlocks(Mercenary merc)
    {
        // Tracks the list position, because applyUnlock and the UI take that index rather than the
        // unlock's own id.
        int i = 0;
        foreach(MercenaryUnlock u in mercUnlocks[merc.id])
        {
            if(!u.isUnlocked && u.levelUnlock <= merc.levelMerc)
            {
                applyUnlock(merc.id, i);
                u.isUnlocked = true;
                God.instance.ui.uiGlobal.uiGame.panelMercenarios.GetComponent<UIMercenary>().unlockMercAddit(merc, i);
            }

            i++;
        }
    }

    /// <summary>
    /// unlockIndex is the list index from recalculateUnlocks, not MercenaryUnlock.id; mercId is
    /// 1-based.
    /// </summary>
    public void applyUnlock(int mercId, int unlockIndex)
    {
        MercenaryUnlock u = mercUnlocks[mercId][unlockIndex];
        Mercenary merc = mercenaries[mercId-1].GetComponent<Mercenary>();
        // Every damage controller call here uses the key "munlock_" + mercId, so all unlocks of
        // one mercenary that reach the same method share one key.
        switch (u.unlockType)
        {
            case MercenaryUnlock.UnlockType.AllDamage:
                // AllDamage passes true for every boolean target of the general modifier, followed
                // by the unlock value.
                GameController.instance.damageController.addGeneralModifier("munlock_" + mercId, 
                    true, 
                    true, 
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    u.value, false, true);
                break;
            case MercenaryUnlock.UnlockType.AttackSpeed:
                // Adds to the mercenary's own speed modifier and restarts its auto attack straight
                // after the change.
                merc.attackSpeedModifier += u.value;
                merc.startAutoAttack();
                break;
            case MercenaryUnlock.UnlockType.CritChance:
                // idReference is 1-based here, so reference 1 targets characters[0].
                GameController.instance.characters[u.idReference-1].criticalChance += u.value;
                break;
            case MercenaryUnlock.UnlockType.CritDamage:
                GameController.instance.characters[u.idReference-1].criticalDamage += u.value;
                break;
            case MercenaryUnlock.UnlockType.Damage:
                // mercId chooses which one of the ten mercenary flags is true; mercId 3 sets only
                // the third. Ids outside 1 to 10 match no branch and add nothing.
                if(mercId == 1)
                    GameController.instance.damageController.addMercModifier("munlock_" + mercId, true, false, false, false, false, false, false, false, false, false, u.value, false, true);
                else if (mercId == 2)
                    GameController.instance.damageController.addMercModifier("munlock_" + mercId, false, true, false, false, false, false, false, false, false, false, u.value, false, true);
                else if (mercId == 3)
                    GameController.instance.damageController.addMercModifier("munlock_" + mercId, false, false, true, false, false, false, false, false, false, false, u.value, false, true);
                else if (mercId == 4)
                    GameController.instance.damageController.addMercModifier("munlock_" + mercId, false, false, false, true, false, false, false, false, false, false, u.value, false, true);
                else if (mercId == 5)
                    GameController.instance.damageController.addMercModifier("munlock_" + mercId, false, false, false, false, true, false, false, false, false, false, u.value, false, true);
                else if (mercId == 6)
                    GameController.instance.damageController.addMercModifier("munlock_" + mercId, false, false, false, false, false, true, false, false, false, false, u.value, false, true);
                else if (mercId == 7)
                    GameController.instance.damageController.addMercModifier("munlock_" + mercId, false, false, false, false, false, false, true, false, false, false, u.value, false, true);
                else if (mercId == 8)
                    GameController.instance.damageController.addMercModifier("munlock_" + mercId, false, false, false, false, false, false, false, true, false, false, u.value, false, true);
                else if (mercId == 9)
                    GameController.instance.damageController.addMercModifier("munlock_" + mercId, false, false, false, false, false, false, false, false, true, false, u.value, false, true);
                else if (mercId == 10)
                    GameController.instance.damageController.addMercModifier("munlock_" + mercId, false, false, false, false, false, false, false, false, false, true, u.value, false, true);
                break;
            case MercenaryUnlock.UnlockType.DoubleHit:
                // DoubleHit ignores u.value and only sets the flag.
                merc.hasDoubleHit = true;
                break;
            case MercenaryUnlock.UnlockType.GoldDrop:
                GameController.instance.allGoldDrop += u.value;
                break;
            case MercenaryUnlock.UnlockType.HeroDamage:
                // idReference 1 to 3 chooses the single hero flag; any other value adds no
                // modifier.
                if (u.idReference == 1)
                    GameController.instance.damageController.addHeroModifier("munlock_" + mercId, true, false, false, u.value, false, true);
                else if (u.idReference == 2)
                    GameController.instance.damageController.addHeroModifier("munlock_" + mercId, false, true, false, u.value, false, true);
                else if (u.idReference == 3)
                    GameController.instance.damageController.addHeroModifier("munlock_" + mercId, false, false, true, u.value, false, true);
                break;
            case MercenaryUnlock.UnlockType.TapDamage:
                // TapDamage sets all three hero flags at once.
                GameController.instance.damageController.addHeroModifier("munlock_" + mercId, true, true, true, u.value, false, true);
                break;
        }
    }
}

/// <summary>
/// Holds one CSV unlock row. isUnlocked starts false in the constructor and is set by
/// recalculateUnlocks once the unlock has been applied.
/// </summary>
public class MercenaryUnlock
{
    public int id;
    public string description;
    public UnlockType unlockType;
    public int idReference;
    public int value;
    public int levelUnlock;
    public bool isUnlocked;

    /// <summary>
    /// Numbering starts at 1, so CSV values 1 to 9 cast straight to these names. Any other int
    /// still casts, but then matches no case in applyUnlock.
    /// </summary>
    public enum UnlockType {Damage = 1, AttackSpeed, AllDamage, TapDamage, HeroDamage, CritChance, CritDamage, DoubleHit, GoldDrop};

    public MercenaryUnlock(int _id, string _description, int _unlocktype, int _idreference, int _value,int _levelunlock)
    {
        id = _id;
        description = _description;
        unlockType = (UnlockType)_unlocktype;
        idReference = _idreference;
        value = _value;
        levelUnlock = _levelunlock;
        isUnlocked = false;
    }
}
