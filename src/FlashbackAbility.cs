/*
 * A timed ability that raises the world generator's coin multiplier and starts its backwards mode.
 * startFlashback adds a bonus that depends on level and stores it. endAbility subtracts the stored
 * bonus and reports the end to the abilities controller. The get methods format the bonus for
 * display.
 */
using UnityEngine;
public class FlashbackAbility : Ability {

    public float coinMultiplier = 2.5f;
    public float calculatedCoinM = 2.5f;
    private float appliedcoinMultiplier = 2.5f;

    public override void recalculatePower()
    {
        // The defaults of 2.5 at powerModifier 100 give 2.5.
        calculatedCoinM = coinMultiplier * powerModifier / 100;
    }

    public override void endAbility()
    {
        // Subtracting the stored value undoes exactly what startFlashback added.
        GameController.instance.worldGenerator.coinMultiplier -= appliedcoinMultiplier;
        GameController.instance.abilitiesControl.endAbility(AbilitiesController.FLASHBACK);
    }

    public override string getNextDamage()
    {
        recalculatePower();
        return (calculatedCoinM * (0.5f + level / 2f)) + " " + LocaleManager.getLiteral("_coin_multiplier");
    }


    public override string getCurrentDamage()
    {
        if (level == 0)
        {
            return "-";
        }

        recalculatePower();
        return (calculatedCoinM * (.5f + ((level - 1) / 2f))) + " " + LocaleManager.getLiteral("_coin_multiplier");
    }

    public void startFlashback()
    {
        recalculatePower();
        calculateTimes();
        timeStart = Time.time;
        // At level 2 with the defaults this is 2.5 * 1.5 = 3.75 added to the multiplier.
        appliedcoinMultiplier = calculatedCoinM * (.5f + level / 2f);
        GameController.instance.worldGenerator.coinMultiplier += appliedcoinMultiplier;
        GameController.instance.worldGenerator.startBackwardsMode();
    }
}
