/*
 * An enemy whose hit points are set on Start from the enemy pool and then scaled by its kind:
 * tutorial wall, uber chest, friend or fairy. Other code calls removeHp for each hit. That call
 * advances the early tutorial steps, starts the boss timer on a boss's first hit and refreshes the
 * hit effects. Update does the rest. It ends a boss when the boss time runs out, and it hands a
 * dead enemy to the enemy pool.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : Character
{
    [Header("Stats")]
    public string name;
    public double Hp;
    public float offsetY;
    public bool amIBoss = false;
    public bool amIChest = false;
    public bool amIUberChest = false;
    public bool amIRock = false;
    public bool amIWall = false;
    public bool amIFriend = false;
    public bool amIFairy = false;
    public GameObject associatedBoss;
    public int wallNum = 0;
    private double startingHp;
    /// <summary>
    /// Hit points recorded at the end of Start, after all scaling.
    /// </summary>
    public double StartingHP { get { return startingHp; } }

    public float coinMultiplier = 1f;
    public string audio_hit_name = string.Empty;

    [Header("Effects")]
    public Animator animator;
    public Sprite enemyImage;

    public Text cartellText;

    public Text muroText;

    public FBprofile faceProfile;
    public Image faceImage;

    void Start()
    {
        // Base hit points from the pool, never less than 1.
        Hp = Mathf.Max((float)GameController.instance.enemyPool.getEnemyHp(amIBoss), 1);
        // Only one adjustment applies: a wall comes first, then any enemy during the tutorial up
        // to state 21, then uber chest, friend and fairy. So an uber chest in the tutorial is
        // divided by 10, not multiplied.
        if (amIWall)
        {
            muroText.text = GameController.instance.tutorialController.textTutorial;
            if (wallNum != 20)
            {
                // Walls other than number 20 are made practically unbreakable, at a billion times
                // the pool value.
                Hp *= 1000000000;
            }
            else
            {
                // Wall 20 instead takes twenty hits' worth of the first hero's damage. A hero
                // dealing 5 gives 100.
                Hp = GameController.instance.characters[0].damage * 20;
            }
        }
        else if (GameController.instance.tutorialController.tutorialState <= 21)
        {
            // A pool value of 300 becomes 30 during the tutorial.
            Hp = Hp / 10;
        }
        else if (amIUberChest)
        {
            Hp = Hp * 10;
        }
        else if (amIFriend)
        {
            // A friend's health is 50 times the summed damage of the first three heroes. Heroes
            // dealing 10, 20 and 30 give 3000.
            Hp = (GameController.instance.characters[0].damage + GameController.instance.characters[1].damage + GameController.instance.characters[2].damage) * 50;
        }
        else if (amIFairy)
        {
            Hp = Hp / 2;
        }

        startingHp = Hp;

        lastTimeHit = 0;
        //setting a random state from the idle anim
        if (animator != null && animator.HasState(0, Animator.StringToHash("idle")))
        {
            // Each enemy starts idle at a random point in the animation, so a group does not move
            // in step.
            animator.Play("idle", 0, UnityEngine.Random.Range(0f, 1f));
        }
    }
    private float timeStartBoss;
    private float lastTimeHit;

    // Remove hitpoints from a Enemy
    public double removeHp(double hp, bool isCrit = false)
    {
        // The first two tutorial steps advance from hits. State 0 moves on after at least 3 taps,
        // and state 1 after more than 25.
        if (GameController.instance.tutorialController.tutorialState == 0 && GameController.instance.statsController.tapCount >= 3)
        {
            GameController.instance.tutorialController.increaseState();
            GameController.instance.tutorialController.playState();
        }
        else if (GameController.instance.tutorialController.tutorialState == 1 && GameController.instance.statsController.tapCount > 25)
        {
            GameController.instance.tutorialController.increaseState();
            GameController.instance.tutorialController.playState();
        }
        // Hp still equal to startingHp means this is the boss's first hit, which starts the boss
        // timer. timeStartBoss being nonzero is what Update uses to enforce the time limit.
        if (amIBoss && Hp == startingHp)
        {
            GameController.instance.effectsController.bossTimer.SetActive(true);
            timeStartBoss = Time.time;
        }

        Hp -= hp;

        if (animator != null)
        {
            animator.Play("Hit", -1, 0f);
        }
        
        if (audio_hit_name != string.Empty)
        {
            // The hit sound has a one in three chance, because the integer Random.Range returns 0,
            // 1 or 2.
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                SoundManager.playSound(audio_hit_name);
            }
        }

        
        
        GameController.instance.effectsController.updateEnemyInfo(this);
        GameController.instance.effectsController.effectHit(transform);
        lastTimeHit = Time.time;
        // The result can be negative. Update treats anything at or below zero as dead.
        return Hp;
    }

    /// <summary>
    /// This flag only gates the kill sounds.
    /// </summary>
    private bool killed = false;
    public int hitCount = 0;
    void Update()
    {
        // The enemy stops tilting toward the camera once it has no hit points left.
        if (Hp > 0) { base.Update(); }

        // When the boss time limit runs out, the boss is erased instead of killed, and mayBeBoss
        // is cleared.
        if (amIBoss && timeStartBoss != 0 && Time.time - timeStartBoss > GameController.instance.timeForBoss)
        {
            if (animator != null)
            {
                animator.Play("Death");
            }
            GameController.instance.effectsController.stopBossTimer();
            GameController.instance.worldGenerator.mayBeBoss = false;
            GameController.instance.enemyPool.eraseEnemy(this.gameObject);
        }
        //Chequea si la vida es 0, entonces mata al enemigo.
        if (Hp <= 0)
        {
            // Because killed is set here, the kill sounds play only once, even if this block runs
            // on later frames too.
            if(!killed)
            {
                SoundManager.playSound("enemy_kill");
                if(amIBoss)
                {
                    SoundManager.playSound("boss_kill");
                }
                killed = true;
            }
            if (animator != null)
            {
                animator.Play("Death");
            }

            if (amIBoss)
            {
                GameController.instance.effectsController.stopBossTimer();
            }

            // The pool is told whether the enemy was a boss.
            GameController.instance.enemyPool.killEnemy(this.gameObject, amIBoss);

            // An enemy carrying a profile counts as passing a ranking rival. Clearing the profile
            // below keeps that from counting again.
            if (faceProfile != null)
            {
                TapRanking.instance.OvertakeRival();
            }

            faceProfile = null;
        }

    }
}
