/*
 * A timed ability that raises every listed hero's damage percentage for its duration. startBighits
 * computes the bonus from powerModifier and level, adds it to each character and recalculates
 * their modifiers. endAbility later subtracts the same stored amount and tells the abilities
 * controller the ability is over. The get methods only format the bonus for display, using the
 * same formula.
 */
using System.Collections.Generic;
using UnityEngine;
public class BigHitsAbility : Ability {

    public List<PlayerController> characters;
    public List<GameObject> boxerHits;
    public List<GameObject> ninjaHits;
    public List<GameObject> dinoHits;
    public GameObject effectBigHits;
    public float damageMultiplier = 500;
    public float calculatedDamage = 500;
    private float appliedDamage;

    public override void recalculatePower()
    {
        // With damageMultiplier 500 and powerModifier 100 this gives 500.
        calculatedDamage = damageMultiplier * powerModifier / 100;

    }

    public override string getNextDamage()
    {
        recalculatePower();
        // Uses the same level formula that startBighits applies: with calculatedDamage 500 at
        // level 3, 500 * (0.5 + 1.5) = 1000.
        return (calculatedDamage * (.5f + level /2f)) + "% " + LocaleManager.getLiteral("_damage");
    }

    public override string getCurrentDamage()
    {
        if(level == 0)
        {
            return "-";
        }

        recalculatePower();
        // Same formula one level lower, so level 1 shows 500 * 0.5 = 250 with the defaults.
        return (calculatedDamage * (.5f + ((level-1) / 2f))) + "% " + LocaleManager.getLiteral("_damage");
    }

    public void startBighits()
    {
        recalculatePower();
        calculateTimes();
        timeStart = Time.time;
        // The bonus is stored so that endAbility removes exactly what was added, even if
        // powerModifier or level change while the ability runs.
        appliedDamage = calculatedDamage * (.5f + level/2f);
        for (int i = 0; i < characters.Count; i++)
        {
            characters[i].damagePercentage += appliedDamage;
            characters[i].recalculateDamageModifier();
        }
        effectBigHits.SetActive(true);
    }
    /// <summary>
    /// Reverses startBighits.
    /// </summary>
    public override void endAbility()
    {
        for (int i = 0; i < characters.Count; i++)
        {
            characters[i].damagePercentage -= appliedDamage;
            characters[i].recalculateDamageModifier();
        }
        // This runs before the effect is hidden, but after every character has had the bonus
        // removed.
        GameController.instance.abilitiesControl.endAbility(AbilitiesController.BIGHEROES);

        effectBigHits.SetActive(false);
    }
}
