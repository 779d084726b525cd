/*
 * A hero character that buys levels with cash, turns its accumulated xp into base damage, and
 * fires pooled projectiles at the enemy the pool gives out. levelUp pays through
 * PlayerProgression.doLevel, adds the xp it returns to xpSpent and rederives damage. attack rolls
 * a hit from that base, totalDamagePercentage and the crit stats, and returns the amount. Level
 * and xpSpent are saved per idCharacter. A level of 0 hides the hero, except character 0, which is
 * raised to level 1 instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerController : Character
{
    public bool autoPlay;
    public bool activeSecondAbility;
    public int idCharacter;
    public string nameCharacter;
    public int unlocksAtLevel;
    public Animator thisAnim;
    public Transform startingPoint;

    public List<GameObject> bullets, tripBullets;
    private float lastTapTime;
    private float timeSinceLastMove;
    public Sprite portrait;
    private bool rightHand;
    private bool didIHit;
    private float time;
    public string sound_atack_base = string.Empty;

    /// <summary>
    /// Values are percents around 100; each entry adds its value minus 100 to the additional
    /// damage.
    /// </summary>
    public Dictionary<int,int> additionaldamagePercentage;

    public int level;

    /// <summary>
    /// The sum of xp returned by every paid level. damage is set equal to it, with a floor of 1.
    /// </summary>
    private double xpSpent;
    public double damage = 1;
    public float damagePercentage = 100;
    /// <summary>
    /// Each hit is scaled by a uniform random factor between these two bounds.
    /// </summary>
    public float lowerRandomFactor = 0.75f;
    public float upperRandomFactor = 1.25f;
    /// <summary>
    /// criticalChance is a percent out of 100 and criticalDamage a percent multiplier. In the relic
    /// fields below, 100 means no change.
    /// </summary>
    public float criticalChance = 2;
    public float criticalDamage = 150;

    public int relidamagePercentage = 100;
    public float relicriticalChance = 100;
    public float relicriticalDamage = 100;
    public float totalDamagePercentage = 100;

    private bool imWithTarget = false;

    void Start()
    {
        // loadPlayer may deactivate this object when the saved level is 0 and idCharacter is not
        // 0.
        loadPlayer();
        imWithTarget = false;
    }

    /// <summary>
    /// Resets xpSpent to 1, so damage falls to 1. Hero 0 keeps level 1; the others drop to 0 and
    /// are hidden after the save.
    /// </summary>
    public void prestige()
    {
        xpSpent = 1;
        if (idCharacter == 0)
            level = 1;
        else
            level = 0;
        GameController.instance.playerProgression.doPrestigio();
        recalculateDamage();
        savePlayer();
        if(level == 0)
            gameObject.SetActive(false);
    }

    public void recalculateDamageModifier()
    {
        int dmgAdditional = 100;

        if(additionaldamagePercentage != null && additionaldamagePercentage.Count != 0)
        {
            foreach (KeyValuePair<int, int> entry in additionaldamagePercentage)
            {
                // Entries of 110 and 120 give 100 + 10 + 20 = 130.
                dmgAdditional += entry.Value - 100;
            }
        }

        totalDamagePercentage = 100 + ((damagePercentage - 100) + (relidamagePercentage - 100) + (dmgAdditional - 100));
        // This is the value that stays. A controller modifier of 50 with damagePercentage 120
        // gives 100 + 50 + 20 = 170, which attack applies as a factor of 1.7.
        totalDamagePercentage = 100 + GameController.instance.damageController.getDamageModifier(idCharacter) + (damagePercentage - 100);
    }

    /// <summary>
    /// doLevel both takes the cash and returns the xp; 0 means the payment failed and nothing
    /// changes. From level 4, doLevel(5) charges 5^3*25 = 3125 cash and returns 5*5*10 = 250 xp.
    /// </summary>
    public bool levelUp()
    {
        double nextLevelCost = GameController.instance.playerProgression.doLevel(level + 1);

        // has enough money to upgrade!
        if (nextLevelCost > 0)
        {
            Tracker.trackEvent("Heroes", "Level Up", nameCharacter + "_Level:" + (level + 1), 1L);
            SoundManager.playSound("levelup");
            xpSpent += nextLevelCost;
            level++;
            recalculateDamage();
        }
        else
        {
            return false;
        }

        // A hero raised from level 0 becomes visible on its first level.
        if(level == 1)
            gameObject.SetActive(true);

        GameController.instance.statsController.heroLevels++;
        GameController.instance.increaseStatDps();
        GameController.instance.achivementController.checkHerolevels();
        GameController.instance.achivementController.checkDps();
        savePlayer();
        return true;
    }

    void recalculateDamage()
    {
        // xpSpent is cast to float for Mathf.Max, so very large totals lose precision.
        damage = Mathf.Max((float)xpSpent, 1);
    }

    void attack()
    {
        bool tmp = true;
        attack(ref tmp);
    }

    /// <summary>
    /// Returns the index of the first inactive projectile in the list for the current attack mode,
    /// or -1 when every projectile is active.
    /// </summary>
    int firstBulletAvailable()
    {
        if(!GameController.instance.isTripleAtk)
        {
            for(int i = 0; i < bullets.Count; i++)
            {
                if(!bullets[i].activeSelf)
                {
                    return i;
                }
            }
        }
        else
        {
            for(int i = 0; i < tripBullets.Count; i++)
            {
                if(!tripBullets[i].activeSelf)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Without a target it returns 0 and leaves isCrit unchanged. Triple attack mode multiplies the
    /// final value by 3.
    /// </summary>
    public double attack(ref bool isCrit)
    {
        Enemy targetEnemy = GameController.instance.enemyPool.giveMeEnemy();
        double hitDamage = 0;
        
        if(targetEnemy != null)
        {
            SoundManager.playSound(sound_atack_base + Random.Range(1,4));
            GameObject bullet;
            int bulletIndex = firstBulletAvailable();
            if(bulletIndex > -1)
            {
                if(GameController.instance.isTripleAtk)
                    bullet = tripBullets[bulletIndex];
                else
                    bullet = bullets[bulletIndex];
            }
            else
            {
                // When every projectile is in use, the pool grows by cloning its first entry under
                // the same parent, so each list needs at least one element.
                if(!GameController.instance.isTripleAtk)
                {
                    bullet = Instantiate(bullets[0], Vector3.zero, Quaternion.identity) as GameObject;
                    bullet.transform.SetParent(bullets[0].transform.parent);
                    bullets.Add(bullet);
                }
                else
                {
                    bullet = Instantiate(tripBullets[0], Vector3.zero, Quaternion.identity) as GameObject;
                    bullet.transform.SetParent(tripBullets[0].transform.parent);
                    tripBullets.Add(bullet);
                }
            }
            bullet.SetActive(true);
            MoveTo mt = bullet.GetComponent<MoveTo>();
            mt.destroyOnArrive = true;
            // The projectile restarts at its parent's local pose and flies at speed 50 with zero
            // margin, and is flagged to be destroyed when it arrives.
            mt.transform.localPosition = bullet.transform.parent.localPosition;
                mt.transform.localRotation = bullet.transform.parent.localRotation;
            mt.marginError = 0;
            mt.speed = 50;
            Vector3 targetPos = (targetEnemy == null ? bullet.transform.parent.position : targetEnemy.transform.position);
            // The target's y is replaced by the parent's, so the projectile moves on a level
            // plane.
            targetPos = new Vector3(targetPos.x, bullet.transform.parent.position.y, targetPos.z);
            mt.endpos = targetPos;

            // Taps more than 0.3 s apart always play Attack from the start. Quicker taps
            // alternate, beginning with SustainedAtk and then Attack.
            if (Time.time - lastTapTime > 0.3f)
            {
                thisAnim.Play("Attack", 0, 0);

                rightHand = false;
            }
            else
            {
                if (!rightHand)
                {
                    thisAnim.Play("SustainedAtk");
                }
                else
                {
                    thisAnim.Play("Attack", 0, 0);
                }
                rightHand = !rightHand;
            }
            lastTapTime = Time.time;

            // damage 100 with totalDamagePercentage 170 and a random factor of 1.0 gives
            // round(170) = 170.
            hitDamage = Mathf.Round(Random.Range(lowerRandomFactor,upperRandomFactor) * (float)damage * (totalDamagePercentage / 100));

            float critRoll = Random.Range(0f, 100f);

            // criticalChance 2 with relicriticalChance 150 gives a 3 percent chance on a roll from
            // 0 to 100.
            if (critRoll <= criticalChance * (relicriticalChance/100))
            {
                isCrit = true;
                GameController.instance.statsController.criticalHits++;
                GameController.instance.achivementController.checkCrits();
                // criticalDamage is a percentage and relicriticalDamage a percent multiplier:
                // 150% crit damage with a 110 relic multiplies the hit by 1.65, then rounds it.
                hitDamage = System.Math.Round(hitDamage * criticalDamage * (relicriticalDamage/100) / 100);
            }
            else
            {
                isCrit = false;
            }
        }

        if(GameController.instance.isTripleAtk)
            hitDamage *= 3;
        return hitDamage;
    }

    /// <summary>
    /// A saved level of 0 is read as locked: hero 0 becomes level 1 and any other hero is hidden.
    /// </summary>
    public void loadPlayer()
    {
        xpSpent = God.gameStates.LoadState<double>("xpSpent_Player" + idCharacter);
        level = God.gameStates.LoadState<int>("level_Player" + idCharacter);

        if (level == 0)
        {
            if (idCharacter == 0)
                level = 1;
            else
                gameObject.SetActive(false);
        }
        recalculateDamage();
    }

    public void savePlayer()
    {
        // The keys carry idCharacter, so each hero has its own save slot.
        God.gameStates.SaveState("xpSpent_Player" + idCharacter, xpSpent);
        God.gameStates.SaveState("level_Player" + idCharacter, level);
    }
}
