/*
 * A timed ability that raises every listed hero's critical chance. startMetamorph adds a bonus and
 * stores it, then recalculates each character. endAbility subtracts the stored bonus, reports the
 * end to the abilities controller and hides the effect. The get methods format the bonus for
 * display.
 */
using UnityEngine;
using System.Collections.Generic;

public class MetamorphAbility : Ability {
    public List<PlayerController> characters;
    public GameObject effectCritic;
    public float criticalChance = 50;
    public float calculatedCritical = 50;
    private float appliedCritical;
    public override void recalculatePower()
    {
        // With the default 50 and powerModifier 100 this stays 50.
        calculatedCritical = criticalChance * powerModifier / 100;
    }

    public override string getNextDamage()
    {
        recalculatePower();
        // The bonus grows by 2.5 per level: at level 2 with the defaults, 50 + 5 = 55.
        return (calculatedCritical + 2.5f * level) + "% " + LocaleManager.getLiteral("_critical_chance");
    }


    public override string getCurrentDamage()
    {
        if (level == 0)
        {
            return "-";
        }

        recalculatePower();
        // Same formula one level lower; level 1 shows 50.
        return (calculatedCritical + 2.5f * (level - 1)) + "% " + LocaleManager.getLiteral("_critical_chance");
    }

    public void startMetamorph()
    {
        recalculatePower();
        calculateTimes();
        timeStart = Time.time;
        // Stored so that endAbility removes exactly this amount.
        appliedCritical = calculatedCritical + 2.5f * level;
        for (int i = 0; i < characters.Count; i++)
        {
            characters[i].criticalChance += appliedCritical;
            characters[i].recalculateDamageModifier();
        }
        effectCritic.SetActive(true);
    }
    /// <summary>
    /// Reverses startMetamorph.
    /// </summary>
    public override void endAbility()
    {
        for (int i = 0; i < characters.Count; i++)
        {
            characters[i].criticalChance -= appliedCritical;
            characters[i].recalculateDamageModifier();
        }
        GameController.instance.abilitiesControl.endAbility(AbilitiesController.METAMORPH);

        effectCritic.SetActive(false);
    }
}
