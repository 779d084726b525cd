/*
 * A timed ability in which a car drives through and hits the nearest enemy every tenth of a
 * second. Enabling the object runs startOutrun. That method shows sprites for the heroes who have
 * levels and works out a fixed damage value from all heroes' damage. It also plays the entrance
 * animation and calls goOutrun one second later. goOutrun speeds up the world generator and lets
 * Update attack. endAbility writes fixed values back to the world generator and enemy pool and
 * reports the end.
 */
using UnityEngine;
using System;
public class OutrunAbility : Ability {
    public double damage = 1;

    private float time;
    public bool isGoodToGo;
    public GameObject VfxOutrun;
    public GameObject [] heroSprites;
    bool isCarGoing = false;

    //RANDOMS LIMITS
    float lowerRandomFactor = 0.75f;
    float upperRandomFactor = 1.25f;

    //ABILITY MULTIPLAYER
    public float damageMultiplayer = 2.0f;
    /// <summary>
    /// A multiple of the summed hero damage, never below 1.
    /// </summary>
    public double calculatedDamage = 1;

    void OnEnable()
    {
        startOutrun();
    }

    public void Update()
    {
        // Nothing happens during the one-second entrance, or after the ability has ended.
        if(!isGoodToGo)
        {
            return;
        }
        base.Update();
        // One attack per 0.1 seconds, checked each frame; a slow frame still gives only one
        // attack.
        if (Time.time - time > 0.1f)
        {
            attack();
            time = Time.time;
        }
    }

    public override string getNextDamage()
    {
        recalculatePower();
        return ((float)calculatedDamage) + LocaleManager.getLiteral("_times_hero_damage");
    }

    public override string getCurrentDamage()
    {
        if (level == 0)
        {
            return "-";
        }
        // Same formula as recalculatePower with level - 1, so level 1 shows the floor of 1.
        double value = Mathf.Max((damageMultiplayer * (level - 1) * powerModifier / 100), 1);
        return (float)value + LocaleManager.getLiteral("_times_hero_damage");
    }

    public override void recalculatePower()
    {
        // At level 3 with multiplier 2 and powerModifier 100 this is 6; level 0 still gives 1.
        calculatedDamage = Mathf.Max(damageMultiplayer * level * powerModifier / 100, 1);
    }
    public override void endAbility()
    {

        // Fixed values are written here rather than values saved by goOutrun.
        GameController.instance.worldGenerator.timeForUpdate = 0.2f;
        GameController.instance.worldGenerator.minDistanceToStop = 1;
        GameController.instance.worldGenerator.constantMultiplier = 30;
        GameController.instance.enemyPool.attackDistance = 17;

        isCarGoing = false;
        isGoodToGo = false;
        GameController.instance.abilitiesControl.endAbility(AbilitiesController.OUTRUN);

        VfxOutrun.SetActive(false);
    }

    public void goOutrun()
    {
        GameController.instance.worldGenerator.timeForUpdate = 0;
        GameController.instance.worldGenerator.minDistanceToStop = 5;
        GameController.instance.worldGenerator.constantMultiplier = 100;
        GameController.instance.enemyPool.attackDistance = 10;

        VfxOutrun.SetActive(true);
        isGoodToGo = true;
    }

    public void startOutrun()
    {
        // isCarGoing blocks a second start until endAbility clears it.
        if (isCarGoing)
        {
            return;
        }
        // Sprite i follows hero i, so characters needs at least as many entries as heroSprites.
        for(int i = 0; i< heroSprites.Length; i++)
        {
            if(GameController.instance.characters[i].level > 0)
            {
                heroSprites[i].SetActive(true);
            }
            else
            {
                heroSprites[i].SetActive(false);
            }
        }

        calculateTimes();
        isCarGoing = true;
        timeStart = Time.time;
        // Starting at 1 keeps the damage above zero. Two heroes at damage 100 and 150% give 1 +
        // 150 + 150 = 301, and at a multiple of 6 that becomes 1806.
        double totalDamage = 1;
        foreach (PlayerController playerC in GameController.instance.characters)
        {
            playerC.recalculateDamageModifier();
            totalDamage += playerC.damage * (playerC.totalDamagePercentage / 100.0f);
        }
        recalculatePower();
        totalDamage *= calculatedDamage;
        damage = totalDamage;
        transform.FindChild("Renderer").GetComponent<Animator>().Play("Entrance");
        // goOutrun runs after one second, when the entrance animation has had time to play.
        Invoke("goOutrun", 1.0f);
    }

    void attack()
    {
        // Each hit varies from 75% to 125% of the stored damage and is rounded to a whole number.
        double randomizedDamage = Mathf.Round(UnityEngine.Random.Range(lowerRandomFactor, upperRandomFactor) * (float)damage);
        GameController.instance.enemyPool.hitCloseEnemy(randomizedDamage);
    }
}
