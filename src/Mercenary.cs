/*
 * A mercenary that attacks the nearest enemy on a repeating timer. Its level and damage are saved
 * and loaded under keys built from the mercenary id. levelUp, prestige and loadMerc switch the
 * object on or off and start or stop the attacks. startAutoAttack works out the damage modifier
 * and the attack interval, and it must be called again after any speed modifier changes for the
 * new speed to take effect.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Mercenary : Character
{

    public int id;
    public int damageMultiplier = 100;
    public float attackSpeedModifier = 100;

    public int relicDamageMultiplier = 100;
    public float relicAttackSpeedModifier = 100;

    public float totalDamageModifier = 100;

    /// <summary>
    /// This counter is static and shared by every mercenary, and each mercenary's Start resets it
    /// to zero.
    /// </summary>
    private static int counter_attack = 0;

    public double damage;
    public Dictionary<int, int> additonalDamageMultiplier; //first key is the relic and the second is its value
    public bool hasDoubleHit = false;

    public float baseTimePerAttack = 0;
    
    public int levelMerc;
    public string name;
    public int unlocksAtLevel;
    public Sprite portrait;
    public Animator animMercenary;
    public GameObject barril;
    public Animator barrilAnim;

    public bool isAttacking;

    /// <summary>
    /// Set to the base plus a random extra by each startAutoAttack.
    /// </summary>
    public float timePerAttack = 0;

    void Start()
    {
        counter_attack = 0;
        timePerAttack = baseTimePerAttack;
    }

    public void recalculateDamageModifier()
    {
        int mult = 100;
        if (additonalDamageMultiplier != null && additonalDamageMultiplier.Count != 0)
        {
            foreach (var keyValue in additonalDamageMultiplier)
            {
                // Each relic adds its offset above 100. Values 120 and 110 give 100 + 20 + 10 =
                // 130.
                mult += keyValue.Value - 100;
            }
        }
        totalDamageModifier = 100 + ((damageMultiplier - 100) + (relicDamageMultiplier - 100) + (mult - 100));
        // This result replaces the previous line, so only the damage controller entry at 3 + id
        // counts.
        totalDamageModifier = 100 + GameController.instance.damageController.getDamageModifier(3 + id);
    }

    public void levelUp(double _damage)
    {
        levelMerc++;
        // The object is only switched on at the first level; later levels just update damage.
        if (levelMerc == 1)
        {
            this.gameObject.SetActive(true);
        }
        // The new damage replaces the old value rather than adding to it.
        damage = _damage;
        saveMerc(id);
    }

    /// <summary>
    /// Resets the level but keeps the saved damage. Both repeating attacks are cancelled before the
    /// object is hidden.
    /// </summary>
    public void prestige(int idMerc)
    {
        levelMerc = 0;
        saveMerc(idMerc);
        this.CancelInvoke("attack");
        this.CancelInvoke("doubleAttack");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Keys combine a fixed prefix with the id, for example "level_merc3".
    /// </summary>
    public void saveMerc(int idMerc)
    {
        God.gameStates.SaveState("damage_merc" + idMerc, damage);
        God.gameStates.SaveState("level_merc" + idMerc, levelMerc);
    }

    public void loadMerc(int idMerc)
    {
        damage = God.gameStates.LoadState<double>("damage_merc" + idMerc);
        levelMerc = God.gameStates.LoadState<int>("level_merc" + idMerc);

        // A saved level above zero brings the mercenary back and starts it attacking; otherwise it
        // stays hidden with no attacks scheduled.
        if (levelMerc > 0)
        {
            gameObject.SetActive(true);
            GameController.instance.mercenaryControl.recalculateUnlocks(this);
            startAutoAttack();
        }
        else
        {
            CancelInvoke("attack");
            CancelInvoke("doubleAttack");
            gameObject.SetActive(false);
        }
    }

    public void startAutoAttack()
    {
        // Any running repeat is cancelled first, so calling this again replaces the timer instead
        // of adding a second one.
        if (isAttacking)
        {
            CancelInvoke("attack");
        }
        recalculateDamageModifier();
        if (hasDoubleHit)
        {
            CancelInvoke("doubleAttack");
        }

        isAttacking = true;
        // Random extra of up to half the base time, so mercenaries do not all strike together.
        float random = Random.Range(0, baseTimePerAttack / 2);
        timePerAttack = baseTimePerAttack + random;
        // Both speed modifiers divide the interval. A time of 5 with attackSpeedModifier 250 and
        // relic 100 gives 5 / (2.5 * 1) = 2 seconds.
        float timeForAttack = timePerAttack / ((attackSpeedModifier / 100) * (relicAttackSpeedModifier / 100));
        // Attacks never come faster than once per second.
        if (timeForAttack < 1)
        {
            timeForAttack = 1;
        }
        InvokeRepeating("attack", 0, timeForAttack);
        if (hasDoubleHit)
        {
            // The second hit follows each normal one 0.25 seconds later, at the same interval.
            InvokeRepeating("doubleAttack", 0.25f, timeForAttack);
        }
    }

    void doubleAttack()
    {
        attack();
    }

    public void attack()
    {
        counter_attack++;
        SoundManager.playSound("merc_fire");
        
        animMercenary.Play("strike", 0, 0);
        // The modifier is a percentage: damage 40 with totalDamageModifier 150 hits for 60.
        GameController.instance.enemyPool.hitCloseEnemy(damage * (totalDamageModifier / 100));
        // Mercenaries 9 and 10 also spawn a copy of their barrel under the same parent. The copy
        // plays a right or a left throw animation.
        if (id == 9 || id == 10)
        {
            GameObject barrel = Instantiate(barril);
            barrel.SetActive(true);
            Animator anim = barrel.GetComponent<Animator>();
            barrel.transform.SetParent(barril.transform.parent);
            if (id == 9)
            {
                anim.Play("BarrilRight");
            }
            if (id == 10)
            {
                anim.Play("BarrilLeft");
            }
        }
    }
}
