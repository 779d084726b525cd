/*
 * Keeps the prestige shard balance, prices relic purchases from relicsCost by the number of relics
 * owned, and awards shards on prestige. The balance is loaded in Start and saved under the
 * "shards" key after each change. Relic purchases here and upgrades in RelicsController deduct
 * through spendShards, which refuses any cost above the balance.
 */
using UnityEngine;

public class PrestigeController : MonoBehaviour
{
    /// <summary>
    /// Subtracted from every shard award before the award is clamped at 0.
    /// </summary>
    private float desfase;
    private double prestigeShards;

    public int[] relicsCost;
    /// <summary>
    /// Price of the next relic. Start and updateCost refresh it, and it keeps its last value once
    /// every price has been used.
    /// </summary>
    public int costActual;

    public double PrestigeShards {
        get {return prestigeShards;}
    }

    #region float
    private float shardLevelExponent = 1;

    private float shardLevelFactor = 0.05f;
    #endregion

    // Use this for initialization
    void Start()
    {
        loadShards();
        if(GameController.instance.relicsController.ownedRelics.Count < relicsCost.Length)
            costActual = relicsCost[GameController.instance.relicsController.ownedRelics.Count];
    }

    public void updateCost()
    {
        if(GameController.instance.relicsController.ownedRelics.Count < relicsCost.Length)
            costActual = relicsCost[GameController.instance.relicsController.ownedRelics.Count];
    }

    /// <summary>
    /// relicNum is the index into relicsCost, which is the count of relics already owned; past its
    /// last price nothing more is sold.
    /// </summary>
    public bool buyNewRelic(int relicNum)
    {
        // Checks both the price index and the balance before anything is spent.
        if(relicNum >= relicsCost.Length || relicsCost[relicNum] > prestigeShards)
            return false;

        return spendShards(relicsCost[relicNum]);
    }

    public bool spendShards(double shardCost)
    {
        // A negative cost is made positive, so spending can never add shards.
        if (shardCost < 0)
            shardCost *= -1;

        if (shardCost > prestigeShards)
            return false;

        prestigeShards -= shardCost;
        saveShards();

        return true;
    }

    public void saveShards()
    {
        God.gameStates.SaveState("shards", prestigeShards);
    }

    public void loadShards()
    {
        prestigeShards = God.gameStates.LoadState<double>("shards");
        if (prestigeShards == 0) prestigeShards = 0;
    }

    public double getPrestigeShards()
    {
        int levelToAddShards = GameController.instance.Nivell;

        // With shardLevelExponent = 1 this is round(0.05 * level^2); for example level 40 gives 80, minus
        // desfase, never below 0.
        return Mathf.Max(Mathf.Round(Mathf.Pow(levelToAddShards, shardLevelExponent) * shardLevelFactor * levelToAddShards) - desfase, 0);
    }
    
    public void tutorialPrestige()
    {
        // The tutorial grants a flat 10 shards and counts them in the stats.
        prestigeShards += 10;
        GameController.instance.statsController.shardsCollected += 10;
        God.gameStates.SaveState("shards", prestigeShards);
    }

    public void doPrestige(int prestigeLevel)
    {
        // Same formula as getPrestigeShards, but on prestigeLevel. The stats counter receives the
        // same amount truncated to an int.
        prestigeShards += Mathf.Max(Mathf.Round(Mathf.Pow(prestigeLevel, shardLevelExponent) * shardLevelFactor * prestigeLevel) - desfase, 0);
        GameController.instance.statsController.shardsCollected += (int)Mathf.Max(Mathf.Round(Mathf.Pow(prestigeLevel, shardLevelExponent) * shardLevelFactor * prestigeLevel) - desfase, 0);
        GameController.instance.achivementController.checkShards();
        God.gameStates.SaveState("shards", prestigeShards);
    }
}
