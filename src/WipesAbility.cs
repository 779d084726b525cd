/*
 * A timed ability that speeds up every mercenary already hired. startWipes adds an attack-speed
 * bonus that depends on level to each mercenary with a level above zero. It records those
 * mercenaries, restarts their attack timers and shows the matching effect. endAbility takes the
 * bonus back from those recorded mercenaries only, then reports the end. effectWipes is indexed in
 * step with mercenaries.
 */
using System.Collections.Generic;
using UnityEngine;
public class WipesAbility : Ability {
    public List<Mercenary> mercenaries;
    public List<GameObject> effectWipes;
    public float calculatedAttackSpeed = 150;
    public float attackSpeedMultiplier =150;
    private float appliedAttackSpeed;
    private List<Mercenary> spedUpMercenaries = new List<Mercenary>();


    public void startWipes()
    {
        recalculatePower();
        calculateTimes();
        timeStart = Time.time;
        // With the default 150 at powerModifier 100 and level 1, this is 150 * 1 = 150.
        appliedAttackSpeed = calculatedAttackSpeed * (.5f + level / 2f);
        for (int i = 0; i < mercenaries.Count; i++)
        {
            if (mercenaries[i].levelMerc > 0)
            {
                spedUpMercenaries.Add(mercenaries[i]);
                // This turns a modifier of 100 into 250, so the attack interval shrinks to 40%.
                mercenaries[i].attackSpeedModifier += appliedAttackSpeed;
                // The restart is needed because the interval is only computed in startAutoAttack.
                mercenaries[i].startAutoAttack();
                effectWipes[i].SetActive(true);
            }
        }
    }

    public override string getNextDamage()
    {
        recalculatePower();
        return (calculatedAttackSpeed * (.5f + level /2f)) + " " + LocaleManager.getLiteral("_attack_speed");
    }

    public override string getCurrentDamage()
    {
        if(level == 0)
        {
            return "-";
        }

        recalculatePower();
        return (calculatedAttackSpeed * (.5f + ((level-1) / 2f))) + " " + LocaleManager.getLiteral("_attack_speed");
    }

    public override void endAbility()
    {
        for (int i = 0; i < mercenaries.Count; i++)
        {
            // Only the mercenaries startWipes sped up are slowed back; one hired during the ability
            // never received the bonus.
            if (spedUpMercenaries.Remove(mercenaries[i]))
            {
                // Restarting again recomputes the interval without the bonus.
                mercenaries[i].attackSpeedModifier -= appliedAttackSpeed;
                mercenaries[i].startAutoAttack();
                effectWipes[i].SetActive(false);
            }
        }
        GameController.instance.abilitiesControl.endAbility(AbilitiesController.WIPES);
    }

    public override void recalculatePower()
    {
        // With the default 150 and powerModifier 100 this stays 150.
        calculatedAttackSpeed = attackSpeedMultiplier * powerModifier /100;
    }
}
