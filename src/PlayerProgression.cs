/*
 * Prices hero, mercenary and ability levels, takes payment for them, and routes earned coins into
 * the coin store. Each Info or Cost method repeats the formula of a charging method. doLevel,
 * getMercXp and getAbilityXp call God.coins.spendCash, refresh the header when it succeeds, and
 * return the xp or true; on failure they return 0 or false. addCoins forwards awards and decides
 * when the award should also be saved.
 */
using UnityEngine;

public class PlayerProgression : MonoBehaviour
{
	private double damageNow;
	private double xpTotal;
	private double xpBaseGrup;
	private float xpAnterior;

	private float time = 0;
	private int numCoinsAdded = 0;

	private double acumSaved = 0;

	#region Variables Control
	[Header("Variables Control")]
	public int constantCreixement = 5;
	public int estimatedClicksToDie = 20;
	public int basePrestigio = 10;

	private float a = 3.75f;
	private float b = 0.0005f;
	#endregion

	void Awake()
	{
		xpTotal = 0;
		xpAnterior = 0;
	}
	
	public void doPrestigio()
	{
		xpTotal = 0;
		xpAnterior = 0;
    }

    public double getNextLevelAbilityCost(int levelToRaise, int numAbility)
    {
        // Cost grows with level to the fourth power and ability number squared: level 2 of ability
        // 3 costs 16*50*9 = 7200.
        return Mathf.Pow(levelToRaise, 4) * 50 * numAbility * numAbility;
    }

    public bool getAbilityXp(int levelToRaise, int numAbility)
    {
        double cost = Mathf.Pow(levelToRaise, 4) * 50 * numAbility * numAbility;

        if (God.coins.spendCash((float)cost))
        {
            God.instance.ui.uiGlobal.uiGame.uiHeader.updateData();
            return true;
        }

        return false;
    }

    public double getNextLevelMercInfo(int levelToRaise, int idMerc)
    {
        return levelToRaise * levelToRaise * 5 * idMerc * idMerc;
    }

    public double getNextLevelMercCost(int levelToRaise, int idMerc)
    {
        return levelToRaise * levelToRaise * 4 * idMerc * idMerc;
    }

    public double getMercXp(int levelToRaise, int idMerc)
	{
        double xpReq = levelToRaise * levelToRaise * 5 * idMerc * idMerc;
        double cash = levelToRaise * levelToRaise * 4 * idMerc * idMerc;
        if (God.coins.spendCash((float)cash))
        {
            God.instance.ui.uiGlobal.uiGame.uiHeader.updateData();
            return xpReq;
        }

        return 0;
    }

    public double getNextLevelHeroInfo(int levelToRaise)
    {
        return levelToRaise * levelToRaise * 10;
    }
	
	public double getNextLevelHeroCost(int levelToRaise)
	{
		// The cast comes first, so the cube is computed in double.
		return (double)levelToRaise * levelToRaise * levelToRaise * 25;
	}

    public double doLevel(int levelToRaise)
    {
        double xpReq = levelToRaise * levelToRaise * 10;
        double cash = (double)levelToRaise * levelToRaise * levelToRaise * 25;
        if(God.coins.spendCash((float)cash))
        {
            God.instance.ui.uiGlobal.uiGame.uiHeader.updateData();
            return xpReq;
        }

        return 0;
    }

	public float getXpToGive(bool isBoss)
	{
		// isBoss is not used; the result is the current Nivell, with a floor of 1.
		return Mathf.Max((float)GameController.instance.Nivell,1); 
	}

    /// <summary>
    /// A save is requested only when the amount collected since the last save exceeds 100 times
    /// this award. Repeated awards of 10 set the flag on the 101st, when acumSaved reaches 1010,
    /// and then the total restarts from 0.
    /// </summary>
    public void addCoins(double value)
    {
        acumSaved += value;

        bool saveThis = false;
        if(acumSaved > value*100)
        {
            saveThis = true;
            acumSaved = 0;
        }
        GameController.instance.achivementController.checkCoins();
        God.coins.awardCash((float)value, saveThis);
        God.instance.ui.uiGlobal.uiGame.uiHeader.updateData();
    }

	public void setupBossChange(double coins)
	{
		// Stores the coin amount in xpAnterior as a float.
		xpAnterior = (float)(coins);
	}

	/** RETURN how much XP the player has #It not exaclty showing how much XP*/
	public double getAvailableXp()
	{
		return xpTotal;
	}
}
